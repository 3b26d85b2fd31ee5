/*
 * Drops the hanging junk when this trigger is hit by a "Bullet", "MovingBullet" or "Melee"
 * collider. The junk's rigidbody becomes dynamic so it falls, the rope is hidden, Swing is
 * disabled and the creak sound stops. Both branches take the same steps.
 */
using UnityEngine;

public class LaserRopeBreak : MonoBehaviour {

    public GameObject swing;
    public GameObject junk;
    public GameObject rope;
    public AudioSource chandelierCreak;

    void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Bullet" || other.tag == "MovingBullet") {

            junk.GetComponent<Rigidbody2D>().isKinematic = false;
            rope.SetActive(false);
            swing.GetComponent<Swing>().enabled = false;

            chandelierCreak.Stop();

        }

        else if (other.tag == "Melee") {

            junk.GetComponent<Rigidbody2D>().isKinematic = false;
            rope.SetActive(false);
            swing.GetComponent<Swing>().enabled = false;

            chandelierCreak.Stop();
        }

    }

}
