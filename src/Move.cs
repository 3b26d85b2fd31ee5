/*
 * Moves the object along one local axis at speed units per second. The axis is chosen by checking
 * x, then y, then z. Setting left gives a direction of -1, and setting right gives 1; left wins
 * when both are set and clears right.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    public float speed;
    private float direction;
    public bool left;
    public bool right;
    public bool x;
    public bool y;
    public bool z;

    /// <summary>
    /// Direction starts at 0 and is updated only after the move, so the object stays still on the
    /// first frame.
    /// </summary>
    void Update() {

        if(x) {
            transform.Translate (direction * speed * Time.deltaTime, 0, 0);
        }
        else if (y) {
            transform.Translate (0, direction * speed * Time.deltaTime, 0);
        }
        else if (z) {
            transform.Translate (0, 0, direction * speed * Time.deltaTime);
        }

        if (left) {
            direction = -1;
            right = false;
        }
        else if (right) {
            direction = 1;
            left = false;
        }

    }

}
