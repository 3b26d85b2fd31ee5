/*
 * Drives the combat components through a simulated frame loop: each test builds objects with the
 * World helpers, moves time on with Engine.Frame or World.Run, fakes contacts with World.Touch,
 * then checks fields, physics, names and tags. The static helpers build the rigs that recur: the
 * shield with its slider and label, a spider with its drop prefabs, and moving shots. Helpers that
 * need the component's first update end with Step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shield, the spider, the flyer, projectiles, chandelier and ropes, the laser switch.
/// </summary>
public class CombatTests {

	/// <summary>
	/// Tolerant vector comparison for values that come out of trigonometry, such as 0.7071 or
	/// 0.866, where exact equality would fail on rounding.
	/// </summary>
	static readonly VectorComparer Near = new VectorComparer ();

	/// <summary>
	/// One frame at 60 frames per second.
	/// </summary>
	static void Step () => Engine.Frame (1 / 60f);

	static Vector3 V (float x, float y) => new Vector3 (x, y, 0);

	/// <summary>
	/// Inactive object used as a prefab. GameObject.Find returns only active objects, so a search
	/// for "Health(Clone)" can match only the spawned copy and never this original.
	/// </summary>
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject go = World.Make (name, tag);
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// Moving projectile with Movement direction (x, 0). Its name and tag decide how the touched
	/// component reacts, for example "Bullet(Clone)", "Melee(Clone)" or "Reflected".
	/// </summary>
	static GameObject Shot (string name, string tag = "Untagged", float x = 1) {
		GameObject shot = World.Collider (name, tag);
		shot.AddComponent<Rigidbody2D> ();
		shot.AddComponent<Movement> ().direction = V (x, 0);
		return shot;
	}

	/// <summary>
	/// "ShieldSlider" and "ShieldValue" are made before the shield's first frame; the tests later
	/// read them back through shieldReset and shieldValue.
	/// </summary>
	static Reflect Shield () {
		World.Add<Slider> ("ShieldSlider");
		World.Add<Text> ("ShieldValue");
		Reflect shield = World.Add<SpriteRenderer> ("Shield").gameObject.AddComponent<Reflect> ();
		shield.transform.position = V (1, 0);
		Step ();
		return shield;
	}

	/// <summary>
	/// Enemy body with the parts that spider and flyer use. The ParticleSystem is the smoke whose
	/// enableEmission the hit tests check.
	/// </summary>
	static GameObject Enemy (string name) {
		GameObject go = World.Make (name);
		go.AddComponent<Rigidbody2D> ();
		go.AddComponent<Animator> ();
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<ParticleSystem> ();
		return go;
	}

	static SpiderMove Spider (bool shielded = false) {
		// HP starts at 8 and direction at 1. groundLayer is the mask 1 << 8, which matches the
		// ground on layer 8 in the jump test. The two inactive prefabs are the drops that are
		// later found by their "(Clone)" names.
		SpiderMove spider = Enemy ("Spider").AddComponent<SpiderMove> ();
		(spider.groundCheck, spider.groundLayer, spider.HP, spider.direction) = (spider.transform, 1 << 8, 8, 1);
		spider.inRange = spider.gameObject.AddComponent<AudioSource> ();
		spider.isShielded = spider.shieldSpider = shielded;
		(spider.health, spider.shieldPickup) = (Prefab ("Health"), Prefab ("Shield Pickup"));
		Step ();
		return spider;
	}

	/// <summary>
	/// With timer 2, three hits count the slider up 1, 2, 3 and set the label to "01", "02", "02",
	/// and the third hit hides the sprite. While the shield is down, a laser passes unreflected and
	/// the bumper does not turn it. About 2.1 s later the sprite is back, the slider and label read
	/// 0 and "00", timer is 8, and the bumper turns the shield again.
	/// </summary>
	[Fact]
	public void ShieldReflectsThreeLasersThenRecharges () {
		PlayerController player = World.Player ();
		Reflect shield = Shield ();
		shield.timer = 2;
		(Slider slider, Text label) = (shield.shieldReset, shield.shieldValue);
		for (int i = 1; i <= 3; i++) {
			GameObject laser = Shot ("Laser", i == 1 ? "SpiderLaser" : "BossLaser", -1);
			World.Touch (shield, laser);
			Assert.Equal (i, slider.value);
			Step ();
			// A reflected laser is renamed "Reflected", the name the spider and flyer tests use
			// for a harmful shot, and its direction flips from (-1, 0) to (1, 0).
			Assert.Equal ("Reflected", laser.name);
			Assert.Equal (new Vector2 (1, 0), laser.GetComponent<Movement> ().direction);
			Assert.Equal (V (-1, 0), laser.transform.right, Near);
			Assert.Equal (i < 3 ? "0" + i : "02", label.text);
		}
		Assert.False (shield.GetComponent<SpriteRenderer> ().enabled);
		player.right = true;
		Input.SetButton ("BumperR", true);
		GameObject late = Shot ("Laser", "BossLaser");
		World.Touch (shield, late);
		World.Run (1);
		Assert.Equal ("Laser", late.name);
		Assert.Equal (V (1, 0), shield.transform.position, Near);
		Assert.Equal ((8f, "01", shield.timer), (slider.maxValue, label.text, slider.value));

		World.Run (1.1f);
		Assert.True (shield.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal ((0f, "00", 8f), (slider.value, label.text, shield.timer));
		Assert.NotEqual (V (1, 0), shield.transform.position, Near);
	}

	/// <summary>
	/// Each frame lasts 90/145 s. With no facing set, the first frame leaves the shield where it
	/// is, and one frame facing right takes it from (1, 0) to (0, -1). Under BumperL and Lock, the
	/// end point (0, 1) is a half turn away, so only two of the four later frames turn it.
	/// </summary>
	[Fact]
	public void BumpersTurnTheShieldUnlessUnfacedOrLocked () {
		PlayerController player = World.Player ();
		Reflect shield = Shield ();
		float quarter = 90 / 145f;
		Input.SetButton ("BumperR", true);
		Engine.Frame (quarter);
		player.right = true;
		Engine.Frame (quarter);
		Assert.Equal (V (0, -1), shield.transform.position, Near);
		(player.right, player.left) = (false, true);
		Input.SetButton ("BumperR", false);
		Input.SetButton ("BumperL", true);
		Input.SetButton ("Lock", true);
		Engine.Frame (quarter);
		Engine.Frame (quarter);
		Input.SetButton ("Lock", false);
		Input.SetButton ("Lock", true);
		Engine.Frame (quarter);
		Engine.Frame (quarter);
		Assert.Equal (V (0, 1), shield.transform.position, Near);
	}

	/// <summary>
	/// The player at (2, 2) is about 2.83 from the spider, inside AOERadius 3, so by 1.1 s the line
	/// shows, the looping inRange sound plays and one shot heads toward the player. With laserReset
	/// 0.5 a second shot follows half a second later. At (10, 0) the player is out of range: the
	/// line hides, the sound stops and laserTimer is back at 0.5.
	/// </summary>
	[Fact]
	public void SpiderAimsAndFiresOnlyInRange () {
		PlayerController player = World.Player ();
		player.transform.position = V (2, 2);
		SpiderMove spider = Spider ();
		GameObject go = spider.gameObject;
		go.transform.localScale = new Vector3 (0.75f, -0.75f, 1);
		spider.laser = Prefab ("Laser", "SpiderLaser");
		spider.laser.AddComponent<Rigidbody2D> ();
		spider.laser.AddComponent<Movement> ();
		spider.laserReset = 0.5f;
		spider.spawnedPos = World.Make ("Spawn", parent: go).transform;
		SpriteRenderer line = World.Add<SpriteRenderer> ("Line");
		LaserAOE aoe = go.AddComponent<LaserAOE> ();
		(aoe.spider, aoe.line, aoe.player, aoe.AOERadius) = (spider, line.gameObject, 1, 3);
		Follow follow = go.AddComponent<Follow> ();
		(follow.spider, follow.spawnPos, follow.laserPos) = (go, spider.spawnedPos.gameObject, line.gameObject);
		World.Run (1.1f);
		Assert.True (line.enabled && spider.inRange.isPlaying && spider.inRange.loop);
		Assert.Equal (V (0.7071f, -0.7071f), line.transform.right, Near);
		GameObject shot = Assert.Single (GameObject.FindGameObjectsWithTag ("SpiderLaser"));
		Assert.Equal (V (0.7071f, 0.7071f), shot.GetComponent<Movement> ().direction, Near);
		World.Run (0.5f);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("SpiderLaser").Length);

		player.transform.position = V (10, 0);
		World.Run (0.2f);
		Assert.False (line.enabled || spider.inRange.isPlaying);
		Assert.Equal (0.5f, spider.laserTimer);
	}

	/// <summary>
	/// Starting from HP 8, the bullet and melee touched in one frame cost one point together (7). A
	/// later melee takes HP to 5 and turns on the smoke, and a reflected shot takes it to 3.
	/// "SwitchDir" flips direction from 1 to -1. When shielded, a bullet comes back with x -1 and
	/// HP holds. "Junk" kills the spider outright.
	/// </summary>
	[Fact]
	public void SpiderHitsFlashJunkKillsSwitchDirTurnsShieldReflects () {
		World.Player ();
		SpiderMove spider = Spider ();
		ParticleSystem smoke = spider.GetComponent<ParticleSystem> ();
		World.Touch (spider, Shot ("Bullet(Clone)"));
		World.Touch (spider, Shot ("Melee(Clone)"));
		World.Run (0.45f);
		Assert.Equal ((7f, true, false), (spider.HP, spider.flash, smoke.enableEmission));
		World.Run (0.1f);
		World.Touch (spider, Shot ("Melee(Clone)"));
		World.Run (0.2f);
		Assert.Equal ((5f, true, true), (spider.HP, spider.flash, smoke.enableEmission));
		World.Run (0.1f);
		World.Touch (spider, Shot ("Reflected"));
		World.Touch (spider, World.Collider ("Turn", "SwitchDir"));
		Assert.Equal ((3f, -1f), (spider.HP, spider.direction));

		spider.isShielded = true;
		World.Run (0.3f);
		GameObject bullet = Shot ("Bullet(Clone)");
		World.Touch (spider, bullet);
		Step ();
		Assert.Equal ((-1f, 3f), (bullet.GetComponent<Movement> ().direction.x, spider.HP));
		World.Touch (spider, World.Collider ("Junk"));
		Step ();
		Assert.True (spider.dead && spider.GetComponent<Animator> ().GetBool ("Death"));
	}

	/// <summary>
	/// In the workshop scene a dead spider leaves the three tagged lasers on unless it is shielded.
	/// "Dead" destroys it, stops playerhit and drops a "Shield Pickup" or "Health" clone.
	/// </summary>
	[Fact]
	public void DeadSpidersDropPickupsShieldOnesShutWorkshopLasers () {
		World.Player ("workshop");
		GameObject[] lasers = { World.Make ("L", "Laser1"), World.Make ("L", "Laser2"), World.Make ("L", "Laser3") };
		// The unshielded case comes first because the lasers are shared: once the shielded spider
		// has switched them off, they stay off.
		foreach (bool shielded in new[] { false, true }) {
			SpiderMove spider = Spider (shielded);
			spider.HP = 0;
			Step ();
			Assert.All (lasers, laser => Assert.Equal (!shielded, laser.activeSelf));
			spider.playerhit.Play ();
			spider.gameObject.SendMessage ("Dead");
			Step ();
			Assert.True (spider == null && !spider.playerhit.isPlaying && GameObject.Find (shielded ? "Shield Pickup(Clone)" : "Health(Clone)"));
		}
	}

	/// <summary>
	/// The ground is 100 wide on layer 8, with its top edge at -0.1, just under the spider. The
	/// spider walks at (0.5, 0) and jumps at (2, 8) first at 3 s and then 5 s later.
	/// </summary>
	[Fact]
	public void SpiderJumpsAfterThreeSecondsThenEveryFive () {
		World.Player ();
		SpiderMove spider = Spider ();
		spider.move = true;
		BoxCollider2D ground = World.Add<BoxCollider2D> ("Ground");
		(ground.size, ground.gameObject.layer, ground.transform.position) = (new Vector2 (100, 1), 8, V (0, -0.6f));
		Rigidbody2D body = spider.GetComponent<Rigidbody2D> ();
		for (int wait = 3; wait <= 5; wait += 2) {
			World.Run (wait - 0.1f);
			Assert.Equal (new Vector2 (0.5f, 0), body.velocity);
			World.Run (0.2f);
			Assert.Equal (new Vector2 (2, 8), body.velocity);
			// Reset so that the next cycle measures only the interval between jumps.
			spider.transform.position = V (0, 0);
			body.velocity = V (0, 0);
		}
	}

	/// <summary>
	/// Moving at speed 1, the flyer goes from (2, 0) to (1.5, 0) in 0.5 s, attacking with a (1.4,
	/// 1) box. Out of range it idles with a (0.75, 0.6) box. A bullet takes HP 5 to 4 and knocks it
	/// to x velocity 2, non-kinematic, for about half a second. A leftward melee takes HP to 2 with
	/// velocity -3. "Reflected" sets speed 0 and Death, "Boom" lights it to 4, and "Dead" drops
	/// Health.
	/// </summary>
	[Fact]
	public void FlyerChasesIsKnockedBackExplodesDropsHealth () {
		PlayerController player = World.Player ();
		GameObject go = Enemy ("Flyer");
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		go.layer = 12;
		go.transform.position = V (2, 0);
		World.Add<Light> ("Glow", parent: go);
		FlyMove fly = go.AddComponent<FlyMove> ();
		(fly.rangeRadius, fly.speed, fly.HP, fly.playerLayer, fly.health, fly.explode) = (3, 1, 5, 1, Prefab ("Health"), go.AddComponent<AudioSource> ());
		Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
		ParticleSystem smoke = go.GetComponent<ParticleSystem> ();
		body.isKinematic = true;
		Engine.Frame (0.5f);
		Assert.Equal (V (1.5f, 0), go.transform.position, Near);
		Assert.Equal ((new Vector2 (1.4f, 1), true, false), (box.size, fly.animate.GetBool ("Attack"), fly.animate.GetBool ("Idle")));
		player.transform.position = V (20, 0);
		Step ();
		Assert.Equal ((new Vector2 (0.75f, 0.6f), false, true), (box.size, fly.animate.GetBool ("Attack"), fly.animate.GetBool ("Idle")));

		World.Touch (fly, Shot ("Bullet(Clone)"));
		World.Run (0.45f);
		Assert.Equal ((4f, 2f, false, false), (fly.HP, body.velocity.x, body.isKinematic, smoke.enableEmission));
		World.Run (0.1f);
		Assert.Equal ((0f, true), (body.velocity.x, body.isKinematic));
		World.Run (1);
		World.Touch (fly, Shot ("Melee(Clone)", x: -1));
		Step ();
		Assert.Equal ((2f, -3f, true), (fly.HP, body.velocity.x, smoke.enableEmission));
		World.Run (1.6f);
		World.Touch (fly, Shot ("Reflected"));
		Step ();
		Assert.True (fly.speed == 0 && fly.animate.GetBool ("Death"));

		go.SendMessage ("Boom");
		World.Run (0.5f);
		Assert.True (fly.explode.isPlaying);
		Assert.Equal (4f, go.GetComponentInChildren<Light> ().intensity, 3);
		go.SendMessage ("Dead");
		Step ();
		Assert.True (go == null && GameObject.Find ("Health(Clone)"));
	}

	/// <summary>
	/// At speed 3 a bullet moves at 3 on x and plays the player's ranged sound. "Stop" halts it,
	/// and destTimer 0.5 removes it between 0.45 s and 0.55 s. OnWallHit breaks on anything except
	/// Enemy, and DestroyMelee breaks only on Wall and Plats. The door turned 90 degrees sends a
	/// shot along (0, 1) unless noReflect is set.
	/// </summary>
	[Fact]
	public void ProjectilesFlyHaltExpireBreakAndBounce () {
		PlayerController player = World.Player ();
		GameObject shot = Shot ("Bullet");
		Rigidbody2D body = shot.GetComponent<Rigidbody2D> ();
		Movement move = shot.GetComponent<Movement> ();
		(move.speed, move.destruct, move.destTimer) = (3, true, 0.5f);
		World.Run (0.2f);
		Assert.Equal ((3f, true), (body.velocity.x, player.ranged.isPlaying));
		World.Touch (move, World.Collider ("Stop", "Stop"));
		World.Run (0.25f);
		Assert.Equal ((true, 0f), (shot != null, body.velocity.x));
		World.Run (0.1f);
		Assert.True (shot == null);

		foreach (string tag in new[] { "Wall", "Ground", "Plats", "Enemy" }) {
			OnWallHit bullet = World.Add<OnWallHit> ("Shot");
			DestroyMelee melee = World.Add<DestroyMelee> ("Melee");
			GameObject wall = World.Collider ("Wall", tag);
			World.Touch (bullet, wall);
			World.Touch (melee, wall);
			Step ();
			Assert.Equal ((tag != "Enemy", tag == "Wall" || tag == "Plats"), (bullet == null, melee == null));
		}
		DoorReflect door = World.Add<DoorReflect> ("Door");
		door.transform.rotation = Quaternion.Euler (0, 0, 90);
		body = door.gameObject.AddComponent<Rigidbody2D> ();
		body.isKinematic = true;
		door.gameObject.AddComponent<OnHitWithBullet> ();
		foreach (bool noReflect in new[] { true, false }) {
			door.noReflect = noReflect;
			GameObject ball = Shot ("Shot", "MovingBullet");
			World.Touch (door, ball);
			Step ();
			Assert.Equal (noReflect ? V (1, 0) : V (0, 1), ball.GetComponent<Movement> ().direction, Near);
			Assert.False (body.isKinematic);
		}
	}

	/// <summary>
	/// angleOfSwing 30 gives a right vector of (0.866, 0.5), the 30-degree direction. Swing and
	/// body are set again before each trigger so that each trigger alone is shown to stop the
	/// creak, stop the swing and drop the chandelier. The falling chandelier destroys the first
	/// Head it touches, settles kinematic once it meets Poison, and ends at x 0.84.
	/// </summary>
	[Fact]
	public void CutRopesDropTheChandelierHeadPushesPoisonStops () {
		World.Player ();
		AudioSource creak = World.Add<AudioSource> ("Creak");
		Rigidbody2D body = World.Add<Rigidbody2D> ("Chandelier");
		GameObject lamp = body.gameObject;
		lamp.AddComponent<BoxCollider2D> ().enabled = false;
		Chandelier chandelier = lamp.AddComponent<Chandelier> ();
		chandelier.chandelier = lamp;
		Swing swing = World.Add<Swing> ("Swing");
		(swing.angleOfSwing, swing.swingCount) = (30, 3.1416f);
		LaserRopeBreak cut = World.Add<LaserRopeBreak> ("Laser Rope");
		(cut.junk, cut.rope, cut.swing, cut.chandelierCreak) = (lamp, World.Make ("Rope"), swing.gameObject, creak);
		RopeBreak rope = World.Add<RopeBreak> ("Rope Trigger");
		(rope.chandelier, rope.rope, rope.swing, rope.chandelierCreak) = (lamp, World.Make ("Rope"), swing.gameObject, creak);
		World.Run (0.5f);
		Assert.Equal (V (0.866f, 0.5f), swing.transform.right, Near);
		foreach (Component trigger in new Component[] { cut, rope }) {
			(swing.enabled, body.isKinematic) = (true, true);
			creak.Play ();
			World.Touch (trigger, Shot ("Cut", trigger == cut ? "Bullet" : "Melee"));
			Assert.False (creak.isPlaying || swing.enabled || body.isKinematic);
		}
		Step ();
		Assert.True (!cut.rope.activeSelf && rope == null && rope.rope == null);
		Assert.Equal (V (1, 0), swing.transform.right, Near);

		GameObject head = World.Collider ("Head");
		World.Touch (chandelier, head);
		World.Touch (chandelier, World.Collider ("Poison", "Poison"));
		World.Touch (chandelier, World.Collider ("Head"));
		Step ();
		Assert.True (head == null && body.isKinematic && lamp.GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (0.84f, lamp.transform.position.x, 4);
	}

	/// <summary>
	/// playerhit is read only after Step. A laser that stays under the switch becomes "LaserOff" on
	/// layer 15 with its sprite hidden; on exit it goes back to "Laser", layer 10, sprite on. The
	/// AOE hides the platform while it stays.
	/// </summary>
	[Fact]
	public void SwitchShutsLasersAndTheTouchedOnesHitSound () {
		World.Player ();
		ShutOffLaser shutter = World.Add<ShutOffLaser> ("Switch");
		shutter.platform = World.Make ("Platform");
		Step ();
		AudioSource hit = shutter.playerhit;
		hit.loop = true;
		hit.Play ();
		// Laser2 goes first because its check needs the hit sound still playing, and the Laser1
		// case stops it.
		foreach (string tag in new[] { "Laser2", "Laser1" }) {
			GameObject laser = World.Collider ("Laser", tag);
			SpriteRenderer sprite = laser.AddComponent<SpriteRenderer> ();
			laser.transform.position = V (tag == "Laser2" ? 5 : 0, 0);
			World.Touch (shutter, laser, "OnTriggerStay2D");
			Assert.Equal (("LaserOff", 15, false), (laser.name, laser.layer, sprite.enabled));
			Assert.Equal (tag == "Laser2", hit.isPlaying && hit.loop);
			World.Touch (shutter, laser, "OnTriggerExit2D");
			Assert.Equal (("Laser", 10, true), (laser.name, laser.layer, sprite.enabled));
		}
		GameObject aoe = World.Collider ("AOE");
		World.Touch (shutter, aoe, "OnTriggerStay2D");
		Assert.False (shutter.platform.activeSelf);
		World.Touch (shutter, aoe, "OnTriggerExit2D");
		Assert.True (shutter.platform.activeSelf);
	}

	/// <summary>
	/// The first frame picks one of the five materials. After it is cleared, none is set at 1.9 s
	/// and a new one is set by 2.1 s.
	/// </summary>
	[Fact]
	public void DebrisTakesOneOfItsFiveMaterialsEveryTwoSeconds () {
		Engine.Reset ("level1");
		SpiderPieces pieces = World.Add<SpiderPieces> ("Pieces");
		pieces.gameObject.AddComponent<ParticleSystem> ();
		ParticleSystemRenderer debris = pieces.gameObject.AddComponent<ParticleSystemRenderer> ();
		Material[] parts = { pieces.part1 = new Material (), pieces.part2 = new Material (), pieces.part3 = new Material (), pieces.part4 = new Material (), pieces.part5 = new Material () };
		Step ();
		Assert.Contains (debris.material, parts);
		debris.material = null;
		World.Run (1.9f);
		Assert.Null (debris.material);
		World.Run (0.2f);
		Assert.Contains (debris.material, parts);
	}
}
