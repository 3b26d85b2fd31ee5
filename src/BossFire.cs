/*
 * While laserAttack is set, counts laserTimer down. Each time it reaches zero, spawns a laser at
 * spawnedPos, sends its Movement along spawnedPos's right vector and restarts the timer from
 * laserReset.
 */
using UnityEngine;

public class BossFire : MonoBehaviour {

	public bool laserAttack;
	public float laserTimer, laserReset;
	public GameObject spawnedLaser;
	public GameObject laser;
	public Transform spawnedPos;

	void Update () {
		if (laserAttack == true) {
			laserTimer -= 1 * Time.deltaTime;
			if (laserTimer <= 0) {
				spawnedLaser = Instantiate (laser, spawnedPos.position, transform.rotation) as GameObject;
				Movement move = spawnedLaser.GetComponent<Movement> ();
				move.direction = spawnedPos.transform.right;
				spawnedLaser.transform.rotation = spawnedPos.transform.rotation;
				laserTimer = laserReset;
			}
		}
	}
}
