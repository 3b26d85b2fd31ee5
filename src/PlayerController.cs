using UnityEngine;

/// <summary>
/// The player: the Horizontal axis moves and turns it, Jump pushes it up. Its flags are state that
/// the teleporters, triggers and cutscenes read and write.
/// </summary>
public class PlayerController : MonoBehaviour {

	public float maxSpeed = 2.5f;
	public float move = 1f;
	public float jumpForce = 250f;
	public bool right;
	public bool left;
	public bool tutMessage;
	public bool cam;
	public bool level2;
	public bool bossStart;
	public bool shieldItem;
	public bool linaHall;
	public int hallCount;
	public Animator animate;
	public AudioSource ranged;

	void Awake () {
		animate = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// The cutscenes set tutMessage, and zero the values below, to hold the player still.
		Rigidbody2D body = GetComponent<Rigidbody2D> ();
		if (tutMessage) {
			body.velocity = new Vector2 (0, body.velocity.y);
		} else {
			float axis = Input.GetAxis ("Horizontal");
			body.velocity = new Vector2 (axis * maxSpeed * move, body.velocity.y);
			if (axis > 0) {
				right = true;
				left = false;
			} else if (axis < 0) {
				right = false;
				left = true;
			}
			if (Input.GetButtonDown ("Jump")) {
				body.AddForce (new Vector2 (0, jumpForce));
			}
		}
	}
}
