/*
 * Drives a flying enemy that chases the player within rangeRadius, takes hits from bullets,
 * reflected shots and melee, and dies when HP runs out. Update handles the chase (a larger
 * collider and Attack animation) and the hit flash. It also plays the explosion sound and grows
 * the light once boom is set, and emits smoke at 3 HP or less. The trigger coroutine applies
 * damage, a short knockback and a flash during which further hits are mostly ignored. Dead stops
 * the player-hit sound, drops a health pickup and destroys the fly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyMove : MonoBehaviour {

	public bool inRange;
	public bool flash;
	public bool boom;
	public bool connected;
	public float rangeRadius;
	public float speed;
	public float HP;
	public float period;
	public GameObject player;
	public AudioSource playerhit;
	public GameObject health;
	public GameObject spawnedHealth;
	public LayerMask playerLayer;
	public Animator animate;
	public AudioSource explode;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		animate = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {

		// OverlapCircle returns a collider or null, so inRange is true whenever any collider on
		// playerLayer lies within rangeRadius.
		inRange = Physics2D.OverlapCircle (transform.position, rangeRadius, playerLayer);
		if (inRange && !connected) {
			GetComponent<BoxCollider2D> ().size = new Vector2 (1.4f, 1f);
			transform.position = Vector3.MoveTowards (transform.position, player.transform.position, speed * Time.deltaTime);
			animate.SetBool ("Attack", true);
			animate.SetBool ("Idle", false);
		} else if (inRange && connected) {
			transform.localPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		} else if (!inRange) {
			GetComponent<BoxCollider2D> ().size = new Vector2 (.75f, .6f);
			transform.localPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			animate.SetBool ("Attack", false);
			animate.SetBool ("Idle", true);
		}
		// The player-hit source is looked up every frame, so Dead always has a current reference
		// to stop.
		playerhit = GameObject.Find ("Player Hit").GetComponent<AudioSource> ();
		period = period + Time.deltaTime;
		if (flash == true) {
			Color color = GetComponent<SpriteRenderer>().color;
			color.g = Mathf.Sin (period * 50f);
			color.b = Mathf.Sin (period * 50f);
			GetComponent<SpriteRenderer> ().color = color;
		}

		if (boom == true) {
			if (!explode.isPlaying) {
				explode.PlayOneShot (explode.clip);
			}
			GetComponentInChildren <Light> ().intensity += 6f * Time.deltaTime;
		}

		// Particle emission follows HP: at 4 it is off, at 3 or below it is on.
		if (HP <= 3) {
			GetComponent<ParticleSystem> ().enableEmission = true;
		} else if (HP > 3) {
			GetComponent<ParticleSystem> ().enableEmission = false;
		}
		// At zero HP the fly stops chasing and the Death animation is set. The object itself is
		// removed later in Dead.
		if (HP <= 0) {
			speed = 0;
			GetComponent<Animator> ().SetBool ("Death", true);
		}
	}

	IEnumerator OnTriggerEnter2D(Collider2D other) {
		// && binds before ||, so the flash guard covers only Bullet(Clone): a Reflected object is
		// taken even mid-flash. A bullet costs 1 HP and a reflected shot costs 2.
		if (flash == false && other.name == "Bullet(Clone)" || other.name == "Reflected") {
			Destroy (other.gameObject);
			if (other.name == "Bullet(Clone)") {
				HP -= 1;
			} else if (other.name == "Reflected") {
				HP -= 2;
			}
			flash = true;

			// Knockback happens only when the shot's direction.x is exactly 1 or -1. The body
			// turns dynamic, is pushed 100 units along x, then after 0.5 s is stopped and made
			// kinematic again.
			if (other.GetComponent<Movement> ().direction.x == 1) {
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (100, 0));
				yield return new WaitForSeconds (.5f);
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D> ().isKinematic = true;

			} else if (other.GetComponent<Movement> ().direction.x == -1) {
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-100, 0));
				yield return new WaitForSeconds (.5f);
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D> ().isKinematic = true;
			}

			// The flash lasts 1 s more after any knockback, so 1.5 s in total when pushed. Ending
			// it reopens hits and restores white.
			yield return new WaitForSeconds (1f);
			flash = false;
			GetComponent<SpriteRenderer> ().color = Color.white;

		} else if (flash == false && other.name == "Melee(Clone)") {
			Destroy (other.gameObject);
			HP -= 2;
			flash = true;
			if (other.GetComponent<Movement> ().direction.x == 1) {
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (150, 0));
				yield return new WaitForSeconds (.5f);
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D> ().isKinematic = true;
			} else if (other.GetComponent<Movement> ().direction.x == -1) {
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-150, 0));
				yield return new WaitForSeconds (.5f);
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D> ().isKinematic = true;
			}
			yield return new WaitForSeconds (1f);
			flash = false;
			GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}
		
	/// <summary>
	/// Setting boom makes Update play the explosion and raise the child light by 6 intensity per
	/// second.
	/// </summary>
	void Boom() {
		boom = true;
	}
	void Dead() {
		playerhit.Stop ();
		spawnedHealth = Instantiate (health, transform.position, transform.rotation) as GameObject;
		Destroy (gameObject);
	}

}
