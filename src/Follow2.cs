using UnityEngine;

/// <summary>
/// Keeps a clock hand turned toward the player.
/// </summary>
public class Follow2 : MonoBehaviour {

	public GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}

	// Update is called once per frame
	void Update () {
		float angle = Mathf.Atan2 (player.transform.position.y - transform.position.y, player.transform.position.x - transform.position.x);
		float angleDeg = 180 / Mathf.PI * angle;
		transform.rotation = Quaternion.Euler (0, 0, angleDeg);
	}
}
