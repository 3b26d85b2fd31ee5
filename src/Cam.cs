/*
 * On first reaching a RoomStart trigger, sets the player's cam flag and disables the start
 * collider.
 */
using UnityEngine;

public class Cam : MonoBehaviour {

	public PlayerController player;
	public GameObject start;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "RoomStart" && !player.cam) {
			player.cam = true;
			start.GetComponent<Collider2D> ().enabled = false;
		}
	}
}
