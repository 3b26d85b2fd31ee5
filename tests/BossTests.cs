using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The boss fight start, the bells, the win, the cutscenes, the hints.
/// </summary>
public class BossTests {

	/// <summary>
	/// Makes an object whose behaviour starts switched off, for fields that a script is expected to
	/// switch on later, or that a test checks it turns off again.
	/// </summary>
	static T Off<T> (string name) where T : Behaviour, new() {
		T behaviour = World.Add<T> (name);
		behaviour.enabled = false;
		return behaviour;
	}

	/// <summary>
	/// Sets up the boss room with a SceneFade, the boss's own Animator and roar, a final roar that
	/// starts off, and a plain clock object; the death test checks that the clock object is made
	/// inactive.
	/// </summary>
	static ClockBoss Boss () {
		Engine.Reset ("Clock Tower Boss Room");
		World.Add<SceneFade> ("SceneFade");
		ClockBoss boss = World.Add<ClockBoss> ("Boss");
		boss.bossAnim = boss.gameObject.AddComponent<Animator> ();
		boss.roar = boss.gameObject.AddComponent<AudioSource> ();
		boss.finalroar = Off<AudioSource> ("Final Roar");
		boss.clock = World.Make ("Clock");
		boss.timer = 1;
		return boss;
	}

	/// <summary>
	/// Does not reset the world, so it must follow Boss. Both damage timers are 0.5 s, and the
	/// flash test relies on that value.
	/// </summary>
	static BellHealth Bell (ClockBoss boss, float hp) {
		BellHealth bell = World.Add<BellHealth> ("Bell");
		bell.gameObject.AddComponent<SpriteRenderer> ();
		bell.text = World.Add<Text> ("Bell Label");
		bell.clockBoss = boss;
		bell.HP = hp;
		bell.damageTimer = bell.damageTimerReset = 0.5f;
		return bell;
	}

	/// <summary>
	/// The default name "Reflected" is the one the bell test expects to cost HP; a shot named
	/// "Bullet(Clone)" is expected to cost nothing.
	/// </summary>
	static GameObject Shoot (BellHealth bell, string name = "Reflected") {
		GameObject shot = World.Collider (name);
		World.Touch (bell, shot);
		return shot;
	}

	/// <summary>
	/// Adds the objects the speech scripts find by name. UIBox and Exclaim start hidden, and the
	/// edge tagged UIMessage is the trigger the player walks into.
	/// </summary>
	static PlayerController Stage (out EdgeCollider2D edge) {
		PlayerController player = World.Player ("Clock Tower Boss Room");
		Off<Image> ("UIBox");
		World.Add<SpriteRenderer> ("Exclaim").enabled = false;
		World.Add<Animator> ("Linia");
		World.Add<Text> ("UISpeechText");
		edge = World.Add<EdgeCollider2D> ("UIMessageCollider", "UIMessage");
		return player;
	}

	/// <summary>
	/// Checks all four signs of a frozen player at once; when unfrozen, these are the values the
	/// test expects back: speed 2.5, move 1 and jump force 250.
	/// </summary>
	static void Frozen (PlayerController player, bool frozen) {
		Assert.Equal (frozen, player.tutMessage);
		Assert.Equal (frozen, player.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.Equal (frozen ? 0f : 1f, player.animate.speed);
		Assert.Equal (frozen ? (0f, 0f, 0f) : (2.5f, 1f, 250f), (player.maxSpeed, player.move, player.jumpForce));
	}

	static Image Hint (string name) {
		Image image = World.Add<Image> (name);
		// The chained assignment gives the image and its child text the same transparent white, so
		// both start fully faded out.
		image.color = World.Add<Text> (name + " Text", parent: image.gameObject).color = new Color (1, 1, 1, 0);
		return image;
	}

	static UIMessageShootingSwitching Hints () {
		Engine.Reset ("level1");
		UIMessageShootingSwitching hints = World.Add<UIMessageShootingSwitching> ("Hints");
		hints.gameObject.AddComponent<BoxCollider2D> ();
		hints.jump = Hint ("Jump");
		hints.attack = Hint ("Attack");
		hints.switching = Hint ("Switch");
		Engine.Frame (1 / 60f);
		return hints;
	}

	/// <summary>
	/// Times add up: the second touch comes at 0.9 s, then 1.25 s, 4.1 s and 5.1 s after the first
	/// touch.
	/// </summary>
	[Fact]
	public void BossStartWakesTheClockStepByStepOnceThenGoes () {
		PlayerController player = World.Player ("Clock Tower Boss Room");
		AudioSource roar = World.Add<AudioSource> ("Roar");
		BossStart start = World.Add<BossStart> ("Boss Start");
		SpriteRenderer face = World.Add<SpriteRenderer> ("Face");
		face.color = new Color (1, 1, 1, 0);
		start.face = face.gameObject;
		start.hour = Off<Follow2> ("Hour").gameObject;
		BossFire fire = start.hour.AddComponent<BossFire> ();
		fire.enabled = false;
		start.minute = Off<Follow2> ("Minute").gameObject;
		Swing swing = Off<Swing> ("Pendulum");
		start.pendulum = swing.gameObject;
		Text[] bells = { start.CBell = Off<Text> ("C"), start.LBell = Off<Text> ("L"), start.RBell = Off<Text> ("R") };
		start.bossScript = World.Make ("Boss Script");
		start.bossScript.SetActive (false);
		Engine.Frame (1 / 60f);
		GameObject colliders = GameObject.Find ("Player Colliders");
		World.Touch (start, colliders);
		Assert.True (player.bossStart);
		World.Run (0.9f);
		Assert.False (swing.enabled);
		World.Touch (start, colliders);
		World.Run (0.35f);
		// At 1.25 s the face is expected to be half faded in, and the hands, pendulum and bell
		// labels to be on, while the roar and the boss script still wait.
		Assert.Equal (0.5f, face.color.a, 2);
		Assert.True (start.hour.GetComponent<Follow2> ().enabled && start.minute.GetComponent<Follow2> ().enabled && swing.enabled);
		Assert.All (bells, bell => Assert.True (bell.enabled));
		Assert.False (roar.isPlaying || start.bossScript.activeSelf);
		// The second entry, had it started a sequence, would switch it on again at 1.9 s.
		swing.enabled = false;
		World.Run (2.85f);
		Assert.True (roar.isPlaying && start.bossScript.activeSelf);
		Assert.False (fire.enabled || swing.enabled);
		// The fire turns on about a second after the roar, and the trigger object is gone by then,
		// since it compares equal to null.
		World.Run (1f);
		Assert.True (fire.enabled);
		Assert.True (start == null);
	}

	/// <summary>
	/// HP 3 falls to 2 and no lower. The bullet does not count, and the second reflected shot lands
	/// while the bell is still flashing, so it is ignored and not destroyed.
	/// </summary>
	[Fact]
	public void ABellLosesOneHpPerReflectedShotAndIgnoresHitsWhileItFlashes () {
		BellHealth bell = Bell (Boss (), 3);
		Engine.Frame (1 / 60f);
		Shoot (bell, "Bullet(Clone)");
		GameObject shot = Shoot (bell), second = Shoot (bell);
		World.Run (0.1f);
		Assert.Equal ((2f, "2"), (bell.HP, bell.text.text));
		Assert.True (shot == null);
		Assert.False (second == null);
		Assert.NotEqual (Color.white, bell.GetComponent<SpriteRenderer> ().color);
		// 0.1 + 0.45 = 0.55 s, past the 0.5 s damage timer, so the colour is white again and the
		// next shot lands.
		World.Run (0.45f);
		Assert.Equal (Color.white, bell.GetComponent<SpriteRenderer> ().color);
		Shoot (bell);
		Engine.Frame (1 / 60f);
		Assert.Equal (1f, bell.HP);
	}

	/// <summary>
	/// Each bell has 1 HP, so one reflected shot removes it together with its label.
	/// </summary>
	[Fact]
	public void LostBellsHurtTheBossWhileBellsRemainAndTheLastKillsItAndItsLasers () {
		ClockBoss boss = Boss ();
		BellHealth[] bells = { Bell (boss, 1), Bell (boss, 1), Bell (boss, 1) };
		Text label = bells [0].text;
		Engine.Frame (1 / 60f);
		Shoot (bells [0]);
		World.Run (0.1f);
		Assert.True (bells [0] == null && label == null);
		Assert.Equal (2, boss.bellCount);
		Assert.True (boss.bossAnim.GetBool ("Hurt") && boss.roar.isPlaying);
		World.Run (1f);
		Assert.False (boss.bossAnim.GetBool ("Hurt"));
		Shoot (bells [1]);
		// The second bell is still in Hurt 1.9 s later and out of it by 2.1 s.
		World.Run (1.9f);
		Assert.True (boss.bossAnim.GetBool ("Hurt"));
		World.Run (0.2f);
		Assert.False (boss.bossAnim.GetBool ("Hurt"));

		// The roar is stopped first, so the check below shows that the last bell does not start it
		// again.
		boss.roar.Stop ();
		// Anything tagged BossLaser is expected to be destroyed when the last bell falls.
		GameObject laser = World.Make ("Laser", "BossLaser");
		Shoot (bells [2]);
		World.Run (0.1f);
		Assert.Equal (0, boss.bellCount);
		Assert.True (boss.bossAnim.GetBool ("Death"));
		Assert.False (boss.bossAnim.GetBool ("Hurt") || boss.roar.isPlaying);
		Assert.True (laser == null);
	}

	[Fact]
	public void TheDeathEventStopsTimeFadesOutAndThreeHundredFramesLaterLoadsStart () {
		ClockBoss boss = Boss ();
		GameObject kept = World.Make ("Player");
		Object.DontDestroyOnLoad (kept);
		boss.roar.Play ();
		Engine.Frame (1 / 60f);
		// ClockDisable receives the Death message that the test sends to the boss object.
		boss.gameObject.AddComponent<ClockDisable> ().clock = boss;
		boss.gameObject.SendMessage ("Death");
		Assert.False (boss.clock.activeSelf || boss.roar.isPlaying);
		Assert.True (boss.finalroar.enabled);
		World.Run (2f);
		Assert.Equal (0f, Time.timeScale);
		Assert.False (boss.finalroar.enabled);
		// 29.9 s in 0.1 s steps is 299 frames; the frame after them is the three hundredth, and
		// only that one loads Start.
		World.Run (29.9f, 0.1f);
		Assert.Equal ("Clock Tower Boss Room", SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, GUI.color.a);
		Engine.Frame (0.1f);
		Assert.Equal ("Start", SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, Time.timeScale);
		// Even the object kept with DontDestroyOnLoad is expected to be gone after the load.
		Assert.True (kept == null && boss == null);
	}

	[Fact]
	public void TheBossCutsceneFreezesThePlayerTypesItsLinesSendsLiniaOffAndGivesThePlayerBack () {
		PlayerController player = Stage (out EdgeCollider2D edge);
		UIClockSpeech speech = World.Add<UIClockSpeech> ("Clock Speech");
		speech.beep = speech.gameObject.AddComponent<AudioSource> ();
		// The player is already frozen before the trigger, which is why Frozen comes before the
		// touch.
		Engine.Frame (0.06f);
		Frozen (player, true);
		World.Touch (speech, edge.gameObject);
		Assert.False (edge.enabled);
		Text text = World.Text ("UISpeechText");
		// Times add up to 11, 23, 70, 80 and 81 s, each run in 0.06 s frames.
		World.Run (11f, 0.06f);
		Assert.EndsWith ("all my creations in the way if they did...", text.text);
		Assert.True (speech.beep.isPlaying && GameObject.Find ("UIBox").GetComponent<Image> ().enabled);
		World.Run (12f, 0.06f);
		GameObject linia = GameObject.Find ("Linia");
		Assert.Equal (-0.75f, linia.transform.localScale.x);
		Assert.True (linia.GetComponent<Animator> ().GetBool ("Mad"));
		World.Run (47f, 0.06f);
		Assert.Equal (("You must be destroyed!", 75), (text.text, text.fontSize));
		World.Run (10f, 0.06f);
		Frozen (player, true);
		Assert.False (edge.enabled);
		World.Run (1f, 0.06f);
		Frozen (player, false);
		Assert.True (edge.enabled);
		Assert.False (speech.gameObject.activeSelf);
		// When the player is free again, Linia is expected to have walked to about x = 20.
		Assert.InRange (linia.transform.position.x, 19.9f, 20.2f);
	}

	[Fact]
	public void LiniasSpeechFreezesThePlayerTypesHerLinesSetsLinaHallAndGivesThePlayerBack () {
		PlayerController player = Stage (out EdgeCollider2D edge);
		UISpeech speech = World.Add<UISpeech> ("Speech");
		speech.beep = speech.gameObject.AddComponent<AudioSource> ();
		Engine.Frame (0.06f);
		World.Touch (speech, edge.gameObject);
		Engine.Frame (0.06f);
		Frozen (player, true);
		Assert.False (edge.enabled);
		Text text = World.Text ("UISpeechText");
		// Times add up to 6, 28, 30, 32 and 33.5 s. At 32 s linaHall is set but the player stays
		// frozen until 33.5 s.
		World.Run (6f, 0.06f);
		Assert.Equal ("Damn it...The ledges! I forgot to disable them!", text.text);
		World.Run (22f, 0.06f);
		Assert.EndsWith ("better off without you!", text.text);
		Assert.Equal (35, text.fontSize);
		World.Run (2f, 0.06f);
		Assert.Equal (("STAY AWAY !", 75, Color.red), (text.text, text.fontSize, text.color));
		World.Run (2f, 0.06f);
		Assert.True (player.linaHall);
		Frozen (player, true);
		World.Run (1.5f, 0.06f);
		Frozen (player, false);
		Assert.True (edge.enabled);
		Assert.False (speech.gameObject.activeSelf);
		Assert.InRange (GameObject.Find ("Linia").transform.position.x, 2.9f, 3.2f);
	}

	[Fact]
	public void TheHintsFadeInOneAfterAnotherEveryFiveSeconds () {
		UIMessageShootingSwitching hints = Hints ();
		BoxCollider2D box = hints.GetComponent<BoxCollider2D> ();
		// A plain player collider leaves the trigger box on; only a collider tagged UIMessage
		// turns it off.
		World.Touch (hints, World.Collider ("Player"));
		Assert.True (box.enabled);
		World.Touch (hints, World.Collider ("UIMessageCollider", "UIMessage"));
		Assert.False (box.enabled);
		// Each hint is half faded in 1.25 s after its start, and the one before it is made
		// inactive once the next five-second slot begins.
		World.Run (1.25f);
		Assert.Equal (0.5f, hints.jump.color.a, 2);
		Assert.Equal (0.5f, hints.jump.GetComponentInChildren<Text> ().color.a, 2);
		Assert.Equal (0f, hints.attack.color.a);
		World.Run (5f);
		Assert.False (hints.jump.gameObject.activeSelf);
		Assert.Equal (0.5f, hints.attack.color.a, 2);
		World.Run (5f);
		Assert.False (hints.attack.gameObject.activeSelf);
		Assert.Equal (0.5f, hints.switching.color.a, 2);
		World.Run (5f);
		Assert.False (hints.switching.gameObject.activeSelf);
		hints.shutOff = true;
		World.Run (0.1f);
		foreach (Image hint in new[] { hints.jump, hints.attack, hints.switching }) {
			// Passing true also finds texts that sit under inactive objects, so all three hints
			// are checked even though they are already inactive.
			Assert.False (hint.enabled || hint.GetComponentInChildren<Text> (true).enabled);
		}
	}
}
