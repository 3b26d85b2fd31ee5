/*
 * Moves a projectile by setting its rigidbody velocity. FixedUpdate sets the velocity to direction
 * times speed every physics step, so any other change to the velocity is overwritten. A "Stop"
 * trigger sets speed to zero. When destruct is set, the object is destroyed once destTimer runs
 * out. Start plays the player's ranged sound once when the projectile spawns.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

    public Vector2 direction;
    public float speed = 1;
    public float destTimer;
    public bool destruct;
    public PlayerController player;
    public bool isMovingBullet;
    public bool isIdleBullet;

    void Start() {
        player = GameObject.Find ("Player").GetComponent <PlayerController>();

        player.ranged.PlayOneShot (player.ranged.clip);
    }

    void Update() {

        if(destruct) {
            // With destTimer at 2, the object is destroyed about two seconds after destruct is
            // set.
            destTimer = destTimer - 1.0f * Time.deltaTime;

            if(destTimer <= 0) {
                Destroy (gameObject);
            }

        }
        
    }

    void FixedUpdate() {
        Move();
    }

    public void Move() {

        GetComponent<Rigidbody2D>().velocity = direction * speed;

    }

    void OnTriggerEnter2D(Collider2D other) {

        if(other.tag == "Stop") {
            speed = 0.0f;
        }

    }

}
