/*
 * Destroys this object when it enters a trigger tagged "Wall", "Ground" or "Plats". Each tag is
 * checked separately, but a collider has only one tag, so at most one branch runs.
 */
using UnityEngine;

public class OnWallHit : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Wall") {

            Destroy(gameObject);

        }

        if (other.tag == "Ground") {

            Destroy(gameObject);

        }

        if (other.tag == "Plats") {

            Destroy(gameObject);

        }

    }
}
