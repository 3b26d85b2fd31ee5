/*
 * Handles a falling pickup that freezes the player briefly and then sets the level in motion. The
 * pickup's physics switch on one second after Start. When the object named "Player Colliders"
 * touches it, it hides itself, freezes and flashes the player for four seconds, reveals the
 * "Plats" platforms and restores the player's movement. Three seconds later it destroys itself and
 * enables Movement on the "Poison" object. References are looked up once in Start, so the tagged
 * and named objects must already exist at that point.
 */
using UnityEngine;
using System.Collections;

public class Kinematic : MonoBehaviour {

    public GameObject poison;
    public GameObject[] plats;
    public CircleCollider2D[] circles;
    public GameObject player;
    public PlayerHealth playerHealth;
    
    IEnumerator Start() {

        poison = GameObject.FindGameObjectWithTag ("Poison");
        plats = GameObject.FindGameObjectsWithTag ("Plats");
        circles = gameObject.GetComponents<CircleCollider2D> ();
		player = GameObject.Find ("Player");
		playerHealth = GameObject.Find ("Player Colliders").GetComponent <PlayerHealth> ();
       
		yield return new WaitForSeconds (1.0f);

        gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;

    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {

        if (other.name == "Player Colliders") {

       
			// The sprite and colliders are switched off rather than the object destroyed, because
			// destroying it would end this coroutine. Disabling the colliders also stops the
			// trigger from firing again.
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;

			foreach (CircleCollider2D circle in circles) {
				circle.enabled = false;
			}

			player.GetComponent<PlayerController> ().animate.SetBool ("Reset", true);
			player.GetComponent<PlayerController> ().maxSpeed = 0.0f;
			player.GetComponent<PlayerController> ().move = 0.0f;
			player.GetComponent<PlayerController> ().jumpForce = 0.0f;
			player.GetComponent<PlayerController> ().animate.speed = 0.0f;
			player.GetComponent<PlayerController> ().tutMessage = true;

			playerHealth.constantFlash = true;

			yield return new WaitForSeconds (4.0f);

			foreach (GameObject plat in plats) {
				plat.GetComponent<BoxCollider2D> ().enabled = true;
				plat.GetComponent<MeshRenderer> ().enabled = true;
				plat.GetComponent<PlatformEffector2D> ().enabled = true;
			}


			playerHealth.constantFlash = false;
			player.GetComponent<SpriteRenderer> ().color = Color.white;
			// The restored values are fixed constants, not the values the player had before the
			// freeze.
			player.GetComponent<PlayerController> ().maxSpeed = 2.5f;
			player.GetComponent<PlayerController> ().move = 1.0f;
			player.GetComponent<PlayerController> ().jumpForce = 250.0f;
			player.GetComponent<PlayerController> ().animate.speed = 1.0f;
			player.GetComponent<PlayerController> ().animate.SetBool ("Reset", false);
			player.GetComponent<PlayerController> ().animate.Rebind ();
			player.GetComponent<PlayerController> ().tutMessage = false;

            yield return new WaitForSeconds(3.0f);

            // Destroy takes effect at the end of the frame, so the next line still runs.
            Destroy (gameObject);
            poison.GetComponent<Movement> ().enabled = true;

        }

    }

}
