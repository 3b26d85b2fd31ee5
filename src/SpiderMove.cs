/*
 * Runs a ground enemy that walks, hops, takes damage from projectiles, fires lasers and, when
 * shielded, sends bullets back. FixedUpdate does the physics: the ground check, the walking
 * velocity, the jump countdown and the speed for the next step. Update drives the hit flash, the
 * damage particles, death, the explosion, laser fire and bullet reflection from flags.
 * OnTriggerEnter2D changes HP, flash, reflect and direction, and Update acts on those changes.
 * Boom sets the explosion flag, and Dead leaves a pickup behind and removes the enemy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SpiderMove : MonoBehaviour {
	public float speed = 1f;
	public float direction;
	public float groundRadius = 0.2f;
	public float jumpTimer = 3f;
	public float period;
	public float laserTimer = 1f;
	public float laserReset;
	public float HP;
	public bool grounded;
	public bool dead;
	public bool move;
	public bool boom;
	public bool flash;
	public bool laserAttack;
	public bool isShielded;
	public bool reflect;
	public bool noReflect;
	public bool shieldSpider;
	public GameObject reflecter;
	public GameObject reflected;
	public GameObject laser1;
	public GameObject laser2;
	public GameObject laser3;
	public LayerMask groundLayer;
	public Transform groundCheck;
	public Transform spawnedPos;
	public Material mat;
	public GameObject laser;
	public GameObject health;
	public GameObject spawnedLaser;
	public AudioSource inRange;
	public AudioSource explode;
	public AudioSource playerhit;
	public GameObject spawnedHealth;
	public GameObject shieldPickup;

	// Use this for initialization
	void Start () {
		// The three lasers are only looked up in the "workshop" scene, and the death branch only
		// touches them in that scene.
		if(SceneManager.GetActiveScene().name == "workshop")
		{
			laser1 = GameObject.FindGameObjectWithTag("Laser1");
			laser2 = GameObject.FindGameObjectWithTag("Laser2");
			laser3 = GameObject.FindGameObjectWithTag("Laser3");
		}
		// Found by object name, so a scene with no "Player Hit" object that has an AudioSource
		// fails here.
		playerhit = GameObject.Find("Player Hit").GetComponent<AudioSource>();
	}
	
	void FixedUpdate() {
		// OverlapCircle returns a collider, and it converts to true when any collider on
		// groundLayer lies within groundRadius of groundCheck.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, groundLayer);
		GetComponent<Animator> ().SetBool ("Ground", grounded);

		if(grounded && move)
		{
			// The jump countdown only runs while standing and walking, so time in the air does not
			// count toward the next hop.
			jumpTimer -= 1f * Time.deltaTime;
		}

		if(move)
		{
			// Only the horizontal velocity is replaced, so gravity and jumps keep working; the
			// sign of direction picks the side, e.g. speed 0.5 with direction -1 gives -0.5.
			GetComponent<Rigidbody2D>().velocity = new Vector2(speed * direction, GetComponent<Rigidbody2D>().velocity.y);
			GetComponent<Animator>().SetBool("Walk", true);
		}
		else if(!move)
		{
			GetComponent<Animator>().SetBool("Walk", false);
			GetComponent<ParticleSystem>().enableEmission = false;
		}

		// The first hop comes after jumpTimer's starting value (3 seconds by default) of grounded
		// walking, and each later hop comes after 5 seconds.
		if(grounded && jumpTimer <= 0 && !dead && move)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0,400));
			jumpTimer = 5f;
		}

		// Speed is set after the velocity line, so each step moves at the speed from the previous
		// step's ground state: 2 in the air, 0.5 on the ground.
		if(!grounded)
		{
		speed = 2f;
		}
		else if(grounded)
		{
		speed = 0.5f;
		}
	}
	// Update is called once per frame
	void Update () {
		period += Time.deltaTime;
		if(flash)
		{
			Color currentColour = GetComponent<SpriteRenderer>().color;
			// Green and blue follow sin(period*50), about eight cycles a second, so the sprite
			// pulses toward red while flash is set; the trigger coroutine sets it back to white.
			currentColour.g = Mathf.Sin(period * 50f);
			currentColour.b = Mathf.Sin(period * 50f);
			GetComponent<SpriteRenderer>().color = currentColour;
		}

		// Damage particles turn on once HP falls to 6 or below.
		if(HP <= 6f)
		{
			GetComponent<ParticleSystem>().enableEmission = true;
		}
		else if(HP > 6f)
		{
			GetComponent<ParticleSystem>().enableEmission = false;
		}

		// This runs every frame while HP is at or below zero, and dead keeps FixedUpdate from
		// starting any more hops.
		if(HP <= 0f)
		{
			speed = 0f;
			dead = true;
			GetComponent<Animator>().SetBool("Death", true);
			if (shieldSpider)
			{
				if(SceneManager.GetActiveScene().name == "workshop")
				{
					laser1.SetActive(false);
					laser2.SetActive(false);
					laser3.SetActive(false);
				}
			}

		}
		// The explosion sound restarts only when it is not already playing, and the child light
		// grows brighter by 6 each second while boom stays set.
		if(boom) //explode when dead
		{
			if(!explode.isPlaying)
			{
					explode.PlayOneShot(explode.clip);
			}
			GetComponent<SpriteRenderer>().material = mat;
			GetComponentInChildren<Light>().intensity += 6f * Time.deltaTime;
		}
		if(laserAttack)
		{
			if(!inRange.isPlaying)
			{
				inRange.loop = true;
				inRange.Play();
			}
			// The first shot comes after laserTimer's starting value (1 second by default), and
			// later shots come every laserReset seconds.
			laserTimer -= 1f * Time.deltaTime;
			if(laserTimer <= 0f)
			{
				spawnedLaser = Instantiate(laser,spawnedPos.position,transform.rotation) as GameObject;
				Movement mover = spawnedLaser.GetComponent<Movement>();
				mover.direction = spawnedPos.transform.right;
				spawnedLaser.transform.rotation = spawnedPos.transform.rotation;
				laserTimer = laserReset;
			}
		}
		else if(!laserAttack)
		{
			inRange.Stop();
		}

		if(reflect)
		{
			// Only a direction.x of exactly 1 or -1 is handled, and reflect stays set until one of
			// them matches, so the check repeats each frame.
			if(reflected.GetComponent<Movement>().direction.x == 1)
			{
				// The new heading is set from the shield holder's facing, and the 180-degree turn
				// points the projectile's sprite the new way.
				reflected.GetComponent<Movement>().direction = -reflecter.transform.right;
				reflected.transform.Rotate (0, 0, 180f);
				reflect = false;
			}
			else if(reflected.GetComponent<Movement>().direction.x == -1)
			{
				reflected.GetComponent<Movement>().direction = reflecter.transform.right;
				reflected.transform.Rotate (0, 0, 180f);
				reflect = false;
			}
		}
	}
	void Boom()
	{
		boom = true;
	}
	void Dead()
	{
		// Stops the hit sound, then leaves a health pickup, or a shield pickup if shielded, before
		// the enemy is destroyed.
		playerhit.Stop();
		if(!isShielded)
		{
			spawnedHealth = Instantiate(health, transform.position, transform.rotation) as GameObject;
		}
		else if(isShielded)
		{
			spawnedHealth = Instantiate(shieldPickup, transform.position, transform.rotation) as GameObject;
		}
		Destroy (gameObject);
	}
	/// <summary>
	/// Runs as a coroutine, so flash stays true during each wait, and the !flash checks ignore
	/// further hits in that time.
	/// </summary>
	IEnumerator OnTriggerEnter2D (Collider2D other)
	{
		// Projectiles are told apart by their instance names, e.g. the "(Clone)" suffix that
		// Instantiate adds.
		if(!isShielded && !flash && other.name == "Bullet(Clone)")
		{
			Destroy(other.gameObject);
			HP -= 1;
			flash = true;
			yield return new WaitForSeconds(0.5f);
			flash = false;
			GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if(isShielded && !flash && other.name == "Bullet(Clone)")
		{
			// The bullet is not destroyed here; it is stored so that Update can turn it back on
			// its next frame.
			reflecter = gameObject;
			reflected = other.gameObject;
			reflect = true;
		}
		else if(!flash && other.name == "Melee(Clone)")
		{
			Destroy (other.gameObject);
			HP -= 2;
			flash = true;
			yield return new WaitForSeconds(0.25f);
			flash = false;
			GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if (!flash && other.name == "Reflected")
		{
			Destroy (other.gameObject);
			HP -= 2;
			flash = true;
			yield return new WaitForSeconds(0.25f);
			flash = false;
			GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if (other.name == "Junk")
		{
			Destroy(other.gameObject);
			// Junk kills at once whatever the HP, and it is not blocked by the flash window.
			HP = 0;
		}
		else if(other.tag == "SwitchDir")
		{
			// A SwitchDir trigger reverses the walk; direction 1 becomes -1.
			direction = -direction;
		}
	}
}
