/*
 * Each frame, aims spawnPos and laserPos at the player. The Atan2 angle from this object to the
 * player is turned into degrees and used as their z rotation. When the spider's y scale is exactly
 * -0.75, laserPos takes the negated angle; other scales rotate nothing.
 */
using UnityEngine;

public class Follow : MonoBehaviour {

	public GameObject player;
	public GameObject spider;
	public GameObject spawnPos;
	public GameObject laserPos;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}

	// Update is called once per frame
	void Update () {

		if (spider.transform.localScale.y == .75f) {
			float angle = Mathf.Atan2 (player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x);
			// Example: a player offset of (1, 1) gives atan2 0.785 rad, which is 45 degrees.
			float angleDeg = 180 / Mathf.PI * angle;
			spawnPos.transform.rotation = Quaternion.Euler (0, 0, angleDeg);
			laserPos.transform.rotation = Quaternion.Euler (0, 0, angleDeg);
		} else if (spider.transform.localScale.y == -.75f) {
			float angle = Mathf.Atan2 (player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x);
			float angleDeg = 180 / Mathf.PI * angle;
			spawnPos.transform.rotation = Quaternion.Euler (0, 0, angleDeg);
			laserPos.transform.rotation = Quaternion.Euler (0, 0, -angleDeg);
		}
	}
}
