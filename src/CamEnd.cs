/*
 * Clears the player's cam flag while it overlaps a RoomEnd trigger, and sets it again once that
 * trigger is left.
 */
using UnityEngine;

public class CamEnd : MonoBehaviour {

	public PlayerController player;
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "RoomEnd" && player.cam) {
			player.cam = false;
		}
	}
	void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "RoomEnd" && !player.cam) {
			player.cam = true;
		}
	}
}
