/*
 * Breaks this object when a "Melee" collider hits it. It plays the shared "Door Break" sound
 * unless that sound is already playing, then destroys itself. In the "workshop" scene it also
 * spawns a copy of health at its position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MeleeDestructables : MonoBehaviour {

    public AudioSource impact;
    public GameObject health;
    public GameObject spawnedHealth;

    void Start () {
        impact = GameObject.Find ("Door Break").GetComponent <AudioSource> ();
    }

    void OnTriggerEnter2D(Collider2D other) {

        if(other.tag == "Melee") {

            if (!impact.isPlaying) {
                impact.PlayOneShot (impact.clip);
            }

            // Destroy is deferred to the end of the frame, so transform can still be read for the
            // spawn below.
            Destroy(gameObject);

            if (SceneManager.GetActiveScene ().name == "workshop") {

                spawnedHealth = Instantiate (health, transform.position, transform.rotation) as GameObject;

            }

        }
    }
}
