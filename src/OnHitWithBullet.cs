/*
 * Switches this rigidbody from kinematic to dynamic when a "Bullet" or "MovingBullet" collider
 * enters, so it starts to fall and respond to physics.
 */
using UnityEngine;

public class OnHitWithBullet : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Bullet" || other.tag == "MovingBullet") {

            GetComponent<Rigidbody2D>().isKinematic = false;

        }

    }

}
