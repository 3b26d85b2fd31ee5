/*
 * Swings a platform back and forth around startingPosition once start is set, with travelDistance
 * as the amplitude. It moves along the first of vertical, horizontial or diagonal that is set. It
 * carries the player by parenting the parent of "Player Colliders" to the platform while that
 * collider stays in the trigger.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    private float period;

    public float startingPosition;

    public float travelDistance;

    public float speed;

    public bool start;

    public bool vertical;

    public bool horizontial;

    public bool diagonal;

    public bool pickup;

	// Update is called once per frame
	void Update () {

        if(start) {
            period += Time.deltaTime;
            // Period only grows while start is set, so pausing and resuming carries on the same
            // wave. A full cycle takes 2π/speed seconds, about 3.14 seconds when speed is 2.
            float sinY = Mathf.Sin (period * speed); 
            if(vertical) {
                // This two-argument Vector3 sets the local z to 0.
                transform.localPosition = new Vector3 (transform.localPosition.x, travelDistance * sinY + startingPosition);
            }
            else if (horizontial) {
                transform.localPosition = new Vector3 (travelDistance * sinY + startingPosition, transform.localPosition.y, transform.localPosition.z);
            }
            else if (diagonal) {
                // X and y get the same value, so the platform slides along the line through
                // (startingPosition, startingPosition) where x equals y.
                transform.localPosition = new Vector3 (travelDistance * sinY + startingPosition, travelDistance * sinY + startingPosition);
            }
        }

	}

    void OnTriggerStay2D (Collider2D other) {

        if(!pickup && other.name == "Player Colliders") {
            // Setting pickup blocks parenting here, but leaving the trigger still unparents the
            // player.
            other.transform.parent.SetParent (gameObject.transform);
        }

    }


    void OnTriggerExit2D (Collider2D other) {

        if(other.name == "Player Colliders") {
            // The player's root is detached to the scene root, whatever its parent was before it
            // was carried.
            other.transform.parent.parent = null;
        }

    }

}
