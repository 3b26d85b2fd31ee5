/*
 * Each test resets a scene, builds objects with World helpers, and drives them with frames,
 * simulated trigger touches and input. It then checks positions, flags and object lifetimes
 * against values worked out by hand from the components' timing and sine motion. Unity's
 * overloaded object truth test is used throughout: a component is true while alive and compares
 * equal to null once destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Platforms, elevator, breakables, mine, spawner, cam flags, effects, music lights, notes,
/// character switch.
/// </summary>
public class WorldObjectTests {

	/// <summary>
	/// Passed wherever the expected vector comes from Mathf.Sin or a rotation, where exact equality
	/// would fail on rounding.
	/// </summary>
	static readonly VectorComparer Near = new VectorComparer ();
	/// <summary>
	/// Names of the trigger callbacks World.Touch raises when a test needs a stay or an exit rather
	/// than its default.
	/// </summary>
	const string Stay = "OnTriggerStay2D", Exit = "OnTriggerExit2D";

	/// <summary>
	/// Every platform starts at (5,5) with startingPosition 1, travelDistance 2 and speed 3, so
	/// after t seconds its moving axis sits at 2·sin(3t)+1.
	/// </summary>
	static MovingPlatform Platform (string name) {
		MovingPlatform plat = World.Add<MovingPlatform> (name);
		plat.transform.position = new Vector3 (5, 5, 0);
		(plat.startingPosition, plat.travelDistance, plat.speed, plat.start) = (1, 2, 3, true);
		return plat;
	}

	/// <summary>
	/// Kept inactive so the template itself is never found by tag searches, only the copies a
	/// component makes from it.
	/// </summary>
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject go = World.Make (name, tag);
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// Releases before pressing so every call produces a fresh button-down in the frame that
	/// follows.
	/// </summary>
	static void Click () {
		Input.SetMouseButton (0, false);
		Input.SetMouseButton (0, true);
		Engine.Frame (0.1f);
	}

	[Fact]
	public void PlatformsSwingAndCarryThePlayerTillLeavingButNotOnPickups () {
		Engine.Reset ("level1");
		MovingPlatform up = Platform ("Up"), side = Platform ("Side"), slant = Platform ("Slant"), pickup = Platform ("Pickup");
		(up.vertical, side.horizontial, slant.diagonal, pickup.pickup) = (true, true, true, true);
		GameObject player = World.Make ("Player"), feet = World.Collider ("Player Colliders");
		feet.transform.parent = player.transform;
		// Staying on a pickup platform must not parent the player to it.
		World.Touch (pickup, feet, Stay);
		Assert.Null (player.transform.parent);
		World.Touch (up, feet, Stay);
		Engine.Frame (0.5f);
		// After 0.5 s, speed 3 gives phase 1.5, so the axis is 2·sin(1.5)+1 ≈ 2.995.
		float v = 2 * Mathf.Sin (1.5f) + 1;
		Assert.Equal (new Vector3 (5, v, 0), up.transform.position, Near);
		Assert.Equal (new Vector3 (v, 5, 0), side.transform.position, Near);
		Assert.Equal (new Vector3 (v, v, 0), slant.transform.position, Near);
		// The player rode the up platform, so it moved by the platform's drop from its start
		// height 5, that is v − 5.
		Assert.Equal (new Vector3 (0, v - 5, 0), player.transform.position, Near);
		World.Touch (up, feet, Exit);
		Assert.Null (player.transform.parent);
	}

	[Fact]
	public void ElevatorDescendsUntilStopThenStartsRopesAndPlatform () {
		Engine.Reset ("level2");
		Translate drop = World.Add<Translate> ("Drop");
		MovingPlatform lift = Platform ("Lift");
		(lift.tag, lift.start, lift.vertical) = ("Elevator", false, true);
		SineTextureScroll rope = World.Add<SineTextureScroll> ("Rope", "Rope");
		rope.gameObject.AddComponent<MeshRenderer> ();
		(rope.xSpeed, rope.enabled) = (1, false);
		World.Run (1, 0.5f);
		// A Wall contact must not count as the stop: after two seconds the drop is at -2 and
		// neither the lift nor the rope has started.
		World.Touch (drop, World.Collider ("Wall", "Wall"));
		World.Run (1, 0.5f);
		Assert.Equal (-2f, drop.transform.position.y, 3);
		Assert.False (lift.start || rope.enabled);
		// The Stop contact halts the drop where it is and starts the lift. A second of speed 3
		// then gives phase 3, so the lift sits at 2·sin(3)+1.
		World.Touch (drop, World.Collider ("Stop", "Stop"));
		World.Run (1, 0.5f);
		Assert.Equal (-2f, drop.transform.position.y, 3);
		Assert.Equal (2 * Mathf.Sin (3) + 1, lift.transform.position.y, 3);
		Assert.Equal (3 * Mathf.Sin (0.25f), rope.GetComponent<Renderer> ().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void MeleeBreaksWithASoundAndDropsHealthOnlyInWorkshop () {
		// The same sequence runs in both scenes; only the health drop differs.
		foreach (string scene in new[] { "workshop", "level2" }) {
			Engine.Reset (scene);
			AudioSource sound = World.Add<AudioSource> ("Door Break");
			MeleeDestructables crate = World.Add<MeleeDestructables> ("Crate");
			crate.health = Prefab ("Health", "Health");
			// A bullet contact must leave the crate whole and silent; only the Melee tag breaks
			// it.
			World.Touch (crate, World.Collider ("Bullet", "Bullet"));
			Engine.Frame (0.1f);
			Assert.True (crate && !sound.isPlaying);
			World.Touch (crate, World.Collider ("Melee(Clone)", "Melee"));
			Engine.Frame (0.1f);
			Assert.True (crate == null && sound.isPlaying);
			Assert.Equal (scene == "workshop" ? 1 : 0, GameObject.FindGameObjectsWithTag ("Health").Length);
		}
	}

	[Fact]
	public void MineCountsWhileACharacterStandsFiresAtOneResetsOnLeaving () {
		Engine.Reset ("level2");
		Mine mine = World.Add<Mine> ("Mine");
		Canvas canvas = World.Add<Canvas> ("Mine Canvas");
		(mine.TextObject, mine.timerText) = (canvas.gameObject, canvas.gameObject.AddComponent<Text> ());
		// Starting at 3, half a second of standing leaves 2.5, which the text shows as "2".
		mine.timeLeft = mine.startTime = 3;
		GameObject spider = World.Make ("Spider"), feet = World.Collider ("Feet", "Char1");
		feet.transform.parent = spider.transform;
		Engine.Frame (0.5f);
		Assert.False (canvas.enabled);
		// A bullet staying on the mine must not start the count; only the Char1 feet do.
		World.Touch (mine, World.Collider ("Bullet"), Stay);
		World.Touch (mine, feet, Stay);
		Engine.Frame (0.5f);
		Assert.Equal ((true, "2"), (canvas.enabled, mine.timerText.text));
		// Leaving resets the count to 3 and hides the canvas.
		World.Touch (mine, feet, Exit);
		Engine.Frame (0.5f);
		Assert.Equal ((false, "3"), (canvas.enabled, mine.timerText.text));
		// Three stays of 0.5 s bring the count to 1.5, so the spider is still alive. The fourth
		// reaches 1, which fires: the spider is destroyed, the canvas hidden and the count reset
		// to 3.
		for (int i = 0; i < 3; i++) {
			World.Touch (mine, feet, Stay);
			Engine.Frame (0.5f);
		}
		Assert.True (spider && canvas.enabled);
		World.Touch (mine, feet, Stay);
		Engine.Frame (0.5f);
		Assert.True (spider == null && !canvas.enabled && mine.timeLeft == 3);
	}

	[Fact]
	public void SpawnerShowsMarkerAndSpawnsOnceFourSecondsLater () {
		Engine.Reset ("level2");
		SpawnObj spawner = World.Add<SpawnObj> ("Spawner");
		(spawner.xfollow, spawner.spawnedobj) = (Prefab ("X"), Prefab ("Spider", "Enemy"));
		spawner.spawnpoint = World.Make ("Point").transform;
		spawner.spawnpoint.position = new Vector3 (4, 1, 0);
		// Repeated touches by both character tags still yield one spawn, checked with
		// Assert.Single below.
		World.Touch (spawner, World.Collider ("Char", "Char1"));
		World.Touch (spawner, World.Collider ("Char", "Char2"));
		World.Touch (spawner, World.Collider ("Char", "Char1"));
		Assert.True (spawner.xfollow.activeSelf);
		// At 3.9 s nothing has spawned. By 4.1 s exactly one enemy exists at the spawn point, and
		// the spawner has destroyed itself.
		World.Run (3.9f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Enemy"));
		World.Run (0.2f);
		Assert.Equal (new Vector3 (4, 1, 0), Assert.Single (GameObject.FindGameObjectsWithTag ("Enemy")).transform.position);
		Assert.True (spawner == null);
	}

	[Fact]
	public void RoomStartSetsCamRoomEndClearsItTillLeaving () {
		Engine.Reset ("level2");
		PlayerController player = World.Add<PlayerController> ("Player");
		Cam body = World.Add<Cam> ("Player Colliders");
		body.player = body.gameObject.AddComponent<CamEnd> ().player = player;
		GameObject start = body.start = World.Collider ("Start", "RoomStart");
		GameObject end = World.Collider ("End", "RoomEnd");
		// Touching an end before any start leaves cam off.
		World.Touch (body, end);
		Assert.False (player.cam);
		World.Touch (body, start);
		Assert.True (player.cam);
		// The start collider is disabled once used, so it cannot fire again.
		Assert.False (start.GetComponent<Collider2D> ().enabled);
		// Staying in an end clears cam, and leaving it sets cam back on.
		World.Touch (body, end, Stay);
		Assert.False (player.cam);
		World.Touch (body, end, Exit);
		Assert.True (player.cam);
	}

	[Fact]
	public void EffectsCycleFlickerTurnScrollOrbitMoveScaleAndFade () {
		Engine.Reset ("level1");
		Screen.SetResolution (800, 600, false);
		GameObject lamp = World.Make ("Lamp"), glow = World.Make ("Glow");
		Light light = lamp.AddComponent<Light> ();
		lamp.AddComponent<ColorCycle> ().cyclePerPeriod = 2;
		lamp.AddComponent<LightFlicker> ().brightnessScale = 3;
		LensFlare flare = lamp.AddComponent<LensFlare> ();
		lamp.AddComponent<LensLightFlicker> ().brightnessScale = 5;
		SpriteRenderer sprite = glow.AddComponent<SpriteRenderer> ();
		glow.AddComponent<ColorCycle2> ().cyclePerPeriod = 2;
		TextureScroll scroll = glow.AddComponent<TextureScroll> ();
		(scroll.speed, scroll.color, scroll.ifColor) = (2, glow, true);
		World.Add<Rotation> ("Turn").rotateAngleZ = 90;
		Transform moon = World.Add<Orbit> ("Moon").transform;
		Transform sun = World.Add<Scale> ("Sun").transform;
		Move move = World.Add<Move> ("Cloud");
		(move.speed, move.left, move.right, move.x) = (4, true, true, true);
		Transform backdrop = World.Add<ImageScale> ("Backdrop").transform;
		FadeSprite fade = World.Add<FadeSprite> ("Fade");
		fade.gameObject.AddComponent<SpriteRenderer> ();
		Input.SetAxis ("Vertical", -1);
		// Two 0.25 s frames bring time to 0.5. With cyclePerPeriod 2 the cycled channel is
		// sin(1)+0.25, and the flickers scale Perlin noise at (0.5,0) by brightnessScale 3 and 5.
		World.Run (0.5f, 0.25f);
		float wave = Mathf.Sin (1) + 0.25f, noise = Mathf.PerlinNoise (0.5f, 0), breath = 2 * Mathf.Sin (0.5f) + 5;
		Assert.Equal (wave, light.color.b, 4);
		Assert.Equal (wave, sprite.color.r, 4);
		Assert.Equal (3 * noise, light.intensity, 4);
		Assert.Equal (5 * noise, flare.brightness, 4);
		// Scroll speed 2 over 0.5 s gives offset (1,1), and ifColor copies the sprite's colour
		// onto the material.
		Assert.Equal (new Vector2 (1, 1), sprite.material.mainTextureOffset);
		Assert.Equal (sprite.color, sprite.material.color);
		float c = Mathf.Sin (Mathf.PI / 4);
		// Rotating at 90° per second for 0.5 s gives 45°, so right is (cos 45°, sin 45°). The
		// orbit turns the other way.
		Assert.Equal (new Vector3 (c, c, 0), GameObject.Find ("Turn").transform.right, Near);
		Assert.Equal (new Vector3 (c, -c, 0), moon.right, Near);
		Assert.All (new[] { 0, 4, 9, 10 }, l => Assert.True (Physics2D.GetIgnoreLayerCollision (14, l)));
		// Scale and height both follow 2·sin(0.5)+5.
		Assert.Equal (new Vector3 (breath, breath, 1), sun.localScale, Near);
		Assert.Equal (breath, sun.position.y, 4);
		Assert.Equal (new Vector3 (-1, 0, 0), move.transform.position, Near);
		// The backdrop scales to the 800×600 resolution set above.
		Assert.Equal (new Vector3 (800, 600, 0), backdrop.localScale);
		World.Touch (fade, World.Collider ("Door", "Door"), Stay);
		// A door contact drops alpha to 0.75 at once. The object stays active through 1.25 more
		// seconds and is deactivated on the next frame.
		Assert.Equal (0.75f, fade.GetComponent<SpriteRenderer> ().color.a, 4);
		World.Run (1.25f, 0.25f);
		Assert.True (fade.gameObject.activeSelf);
		Engine.Frame (0.25f);
		Assert.False (fade.gameObject.activeSelf);
	}

	[Fact]
	public void MusicLightsFollowOwnBandsSpreadOrBandAmountGrouped () {
		Engine.Reset ("level1");
		Light[] stars = { World.Add<Light> ("Star", "star"), World.Add<Light> ("Star", "star") };
		testing music = World.Add<testing> ("Music");
		music.sample = 64;
		AudioSource aud = music.aud = music.gameObject.AddComponent<AudioSource> ();
		// A 128-sample clip at 128 Hz holding two sines at amplitudes 4 and 6 over a constant,
		// scaled down by 10000, gives the spectrum the lights read.
		aud.clip = AudioClip.Create ("Tune", 128, 1, 128, false);
		float[] tone = new float[128];
		for (int j = 0; j < 128; j++) {
			tone [j] = (1 + 4 * Mathf.Sin (j * Mathf.PI / 64) + 6 * Mathf.Sin (j * Mathf.PI / 32)) / 10000;
		}
		aud.clip.SetData (tone, 0);
		aud.Play ();
		music.toggle = World.Add<Toggle> ("Toggle");
		Text label = World.Add<Text> ("Label", parent: music.toggle.gameObject);
		Engine.Frame (0.1f);
		// With the toggle on the label reads Spread, and star s takes 0.1·(s+1) for green and
		// intensity.
		Assert.Equal ("Spread", label.text);
		for (int s = 0; s < 2; s++) {
			Assert.Equal (0.1f * (s + 1), stars [s].color.g, 3);
			Assert.Equal (0.1f * (s + 1), stars [s].intensity, 3);
		}
		// Turning the toggle off switches to Group: every star shares green 0.3 and range 0.15.
		music.toggle.isOn = false;
		Engine.Frame (0.1f);
		Assert.Equal ("Group", label.text);
		foreach (Light star in stars) {
			Assert.Equal (0.3f, star.color.g, 3);
			Assert.Equal (0.15f, star.range, 3);
		}
	}

	[Fact]
	public void AClickMakesOneNoteUntilDestroyNoteAllowsTheNext () {
		Engine.Reset ("level1");
		Note notes = World.Add<Note> ("NoteObj");
		notes.cam = World.Add<Camera> ("Camera");
		notes.cam.transform.position = new Vector3 (1, 2, -10);
		notes.note = Prefab ("Note");
		notes.note.AddComponent<DestroyNote> ();
		notes.note.AddComponent<AudioSource> ();
		GameObject star = World.Make ("Star", "star");
		// The screen point used maps to the camera's x and y, so the note lands at (1,2,0).
		Input.mousePosition = new Vector3 (960, 540, 0);
		Click ();
		GameObject note = GameObject.Find ("Note(Clone)");
		Assert.Equal (new Vector3 (1, 2, 0), note.transform.position, Near);
		// Touching the key tagged "1" sets the note's pitch to 0.75.
		World.Touch (note.transform, World.Collider ("Key", "1"));
		Assert.Equal (0.75f, note.GetComponent<AudioSource> ().pitch);
		// A click while a note exists must not add one: after 0.7 s noSpawn is set and only one
		// DestroyNote exists.
		Click ();
		World.Run (0.7f, 0.1f);
		Assert.True (notes.noSpawn && star);
		Assert.Single (Object.FindObjectsOfType (typeof (DestroyNote)));
		// One more frame destroys the star, after which a click makes a second note.
		Engine.Frame (0.1f);
		Assert.True (star == null);
		Click ();
		Assert.Equal (2, Object.FindObjectsOfType (typeof (DestroyNote)).Length);
	}

	[Fact]
	public void SSwapsTheAnimatorBetweenCharacterOneAndTwo () {
		Engine.Reset ("level1");
		test swap = World.Add<test> ("Characters");
		Animator animator = swap.animate = swap.gameObject.AddComponent<Animator> ();
		// Each pass runs 0.2 s, checks that exactly one character flag is set, then releases and
		// presses S so the next pass sees the swap: one, two, then one again.
		foreach (bool two in new[] { false, true, false }) {
			World.Run (0.2f, 0.1f);
			Assert.Equal ((!two, two), (animator.GetBool ("Character1"), animator.GetBool ("Character2")));
			Input.SetKey (KeyCode.S, false);
			Input.SetKey (KeyCode.S, true);
		}
	}
}
