/*
 * Spins this object about its z axis at 90 degrees per second, one way while the vertical axis is
 * positive and the other way while it is negative. Every frame it also turns off 2D collisions
 * between layer 14 and layers 0, 4, 9 and 10.
 */
using UnityEngine;

public class Orbit : MonoBehaviour {

    public Transform sun;

    void Update() {

        if (gameObject.activeInHierarchy) {

            Physics2D.IgnoreLayerCollision (14, 0);
            Physics2D.IgnoreLayerCollision (14, 4);
            Physics2D.IgnoreLayerCollision (14, 9);
            Physics2D.IgnoreLayerCollision (14, 10);

        }

        // GetAxis can return small nonzero values as input eases in and out, so rotation can
        // continue briefly after the key is released.
        if (Input.GetAxis("Vertical") > 0) {
            transform.Rotate (0, 0, 90 * Time.deltaTime);
        }
        else if (Input.GetAxis ("Vertical") < 0) {
            transform.Rotate (0, 0, -90 * Time.deltaTime);
        }

    }

}
