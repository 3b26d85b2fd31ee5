/*
 * Covers scene flow: title strobe and fade, the intro typing and skip, menu buttons, SceneFade's
 * alpha, and the teleporters that load scenes. Scene names are read through SceneManager after
 * frames are advanced. The Go helper checks the shared teleport contract: still in the old scene
 * half a second after contact, in the new one half a second later, with the HUD and the player
 * carried over.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Title screen, intro cutscene, menu buttons, scene fade, teleporters, boss room door, endless
/// hallway.
/// </summary>
public class TitleIntroTeleTests {

	static string Scene () {
		return SceneManager.GetActiveScene ().name;
	}

	/// <summary>
	/// Builds the intro scene in "Start": r1 and r2 start inactive at (-2, 0) and (0, 2), the sun
	/// flare at brightness 100 and the moon at scale 3, then one 0.5 s frame runs.
	/// </summary>
	static Introduction Intro () {
		Engine.Reset ("Start");
		World.Add<SceneFade> ("SceneFade");
		Introduction intro = World.Add<Introduction> ("Intro");
		intro.gameObject.AddComponent<Text> ();
		intro.start = World.Add<Start> ("Start");
		intro.start.enabled = false;
		intro.start.gameObject.AddComponent<AudioSource> ();
		intro.text = World.Add<Text> ("Prompt");
		intro.text.color = new Color (1, 1, 1, 0);
		intro.sun = World.Add<LensFlare> ("Sun").gameObject;
		intro.sun.GetComponent<LensFlare> ().brightness = 100;
		intro.moon = World.Add<Orbit> ("Moon").gameObject;
		intro.moon.transform.localScale = new Vector3 (3, 3, 3);
		intro.music = World.Add<AudioSource> ("Music");
		intro.point = World.Make ("Point").transform;
		intro.r1 = World.Make ("r1", "NoX");
		intro.r2 = World.Make ("r2", "NoX");
		intro.r1.transform.position = new Vector3 (-2, 0, 0);
		intro.r2.transform.position = new Vector3 (0, 2, 0);
		intro.r1.SetActive (false);
		intro.r2.SetActive (false);
		World.Add<SpriteRenderer> ("Laser", "Laser");
		Engine.Frame (0.5f);
		return intro;
	}

	/// <summary>
	/// With strobeAmount 1 the prompt's alpha is sin(0.5) at 0.5 s. A second Starting call must not
	/// restart the sequence: the title holds alpha 1 for 2 s after the first call. Over the next
	/// 0.5 s the title drops to 0.5, the prompt drops by 1 and the logo to 0.875. About 0.6 s later
	/// the intro text shows and credits and quit hide.
	/// </summary>
	[Fact]
	public void ThePromptStrobesThenStartingFadesTitlePromptAndLogoOnceAndShowsTheIntro () {
		Engine.Reset ("Start");
		Start start = World.Add<Start> ("Start");
		start.gameObject.AddComponent<AudioSource> ();
		Text prompt = World.Add<Text> ("Prompt", parent: start.gameObject);
		start.strobeAmount = 1;
		start.titleText = World.Add<Text> ("Title");
		start.logo = World.Add<SpriteRenderer> ("Logo").gameObject;
		start.introTextObj = World.Make ("Intro Text");
		start.introTextObj.SetActive (false);
		start.credits = World.Make ("Credits");
		start.quit = World.Make ("Quit");
		World.Run (0.5f, 0.1f);
		Assert.Equal (Mathf.Sin (0.5f), prompt.color.a, 4);
		start.Starting ();
		World.Run (1f, 0.1f);
		start.Starting ();
		World.Run (1f, 0.1f);
		Assert.Equal (1f, start.titleText.color.a);
		float a = prompt.color.a;
		World.Run (0.5f, 0.1f);
		Assert.Equal (0.5f, start.titleText.color.a, 4);
		Assert.Equal (a - 1, prompt.color.a, 4);
		Assert.Equal (0.875f, start.logo.GetComponent<SpriteRenderer> ().color.a, 4);
		Assert.False (start.introTextObj.activeSelf);
		World.Run (0.6f, 0.1f);
		Assert.True (start.introTextObj.activeSelf);
		Assert.False (start.credits.activeSelf || start.quit.activeSelf);
	}

	/// <summary>
	/// Counting the setup frame, the first letter appears at 3.5 s and the next 0.06 s later, while
	/// the skip prompt fades in. Jump clears the text, the screen fades to 0.6 alpha, the music
	/// falls silent, and level1 loads a second after the skip.
	/// </summary>
	[Fact]
	public void TheIntroTypesMagicAfterThreeSecondsAndJumpSkipsToLevelOne () {
		Introduction intro = Intro ();
		Text own = intro.GetComponent<Text> ();
		Assert.False (intro.moon.GetComponent<Orbit> ().enabled);
		Engine.Frame (2.9f);
		Assert.Equal ("", own.text);
		Engine.Frame (0.1f);
		Assert.Equal ("M", own.text);
		Assert.True (intro.start.GetComponent<AudioSource> ().isPlaying);
		Engine.Frame (0.06f);
		Assert.Equal ("Ma", own.text);
		Assert.Equal ("Press Space or A to Skip", intro.text.text);
		Assert.Equal (0.03f, intro.text.color.a, 4);

		// Skipped just before the next line is due: nothing more is typed.
		Engine.Frame (4.54f);
		Input.SetButton ("Jump", true);
		Engine.Frame (0.1f);
		Assert.Equal ("", own.text);
		Engine.Frame (0.5f);
		Assert.Equal ("", own.text);
		Assert.Equal (0.6f, GUI.color.a, 4);
		Assert.True (intro.music.volume <= 0);
		Assert.Equal ("Start", Scene ());
		Engine.Frame (0.5f);
		Assert.Equal ("level1", Scene ());
	}

	/// <summary>
	/// Run in 0.05 s steps: the laser reaches scale 11 by 76.5 s and stops growing between 52 and
	/// 53 once it has faded out, while the flare dims to 0. r1 and r2 appear about 91 s in. r1
	/// passes (-1, 0), r2 reaches the point, and level1 loads about 1 s later.
	/// </summary>
	[Fact]
	public void UnskippedTheLasersGrowAndFadeTheFlareDimsAndR1AndR2ReachThePointForLevelOne () {
		Introduction intro = Intro ();
		GameObject laser = GameObject.FindGameObjectWithTag ("Laser");
		LensFlare flare = intro.sun.GetComponent<LensFlare> ();
		World.Run (76f, 0.05f);
		Assert.Equal (11f, laser.transform.localScale.x, 1);
		Assert.Equal (100f, flare.brightness);
		World.Run (4.5f, 0.05f);
		float x = laser.transform.localScale.x;
		Assert.InRange (x, 52f, 53f);
		Assert.True (laser.GetComponent<SpriteRenderer> ().color.a <= 0);
		Assert.InRange (flare.brightness, 82f, 85f);
		World.Run (5f, 0.05f);
		Assert.Equal (x, laser.transform.localScale.x);
		Assert.True (flare.brightness <= 0);
		Assert.Equal (0.125f, intro.moon.transform.localScale.x, 1);
		Assert.InRange (GUI.color.a, 0.4f, 0.6f);
		Assert.False (intro.r1.activeSelf);
		World.Run (5f, 0.05f);
		Assert.True (intro.r1.activeSelf && intro.r2.activeSelf);
		Assert.InRange (GUI.color.a, 0.4f, 0.6f);
		World.Run (3f, 0.05f);
		Assert.Equal (new Vector3 (-1, 0, 0), intro.r1.transform.position, new VectorComparer ());
		World.Run (0.5f, 0.05f);
		Assert.Equal (intro.point.position, intro.r2.transform.position);
		Assert.Equal ("Start", Scene ());
		World.Run (1.05f, 0.05f);
		Assert.Equal ("level1", Scene ());
	}

	/// <summary>
	/// With fadeSpeed 2, a quarter second gives alpha 0.5. Menu loads "Start" and Credits loads
	/// "Win" between 1.95 s and 2 s after the call. Quit is observed through Application.quitting.
	/// </summary>
	[Fact]
	public void MenuAndCreditsFadeOutForTheFadeTimeThenLoadStartAndWinAndQuitQuits () {
		foreach (string scene in new[] { "Start", "Win" }) {
			Engine.Reset ("level1");
			World.Add<SceneFade> ("SceneFade").fadeSpeed = 2;
			MenuAndCredits buttons = World.Add<MenuAndCredits> ("Buttons");
			World.Run (0.5f, 0.25f);
			if (scene == "Start") {
				buttons.Menu ();
			} else {
				buttons.Credits ();
			}
			Engine.Frame (0.25f);
			Assert.Equal (0.5f, GUI.color.a);
			Engine.Frame (1.7f);
			Assert.Equal ("level1", Scene ());
			Engine.Frame (0.05f);
			Assert.Equal (scene, Scene ());
		}
		bool quit = false;
		Action raise = () => quit = true;
		Application.quitting += raise;
		World.Add<MenuAndCredits> ("Buttons").Quit ();
		Application.quitting -= raise;
		Assert.True (quit);
	}

	/// <summary>
	/// timeScale 0 shows the fade does not depend on scaled time. Starting from 1, 0.5 per second
	/// gives 0.5 and then clamps at 0. BeginFade(1) returns 0.5 here, and the alpha climbs back and
	/// clamps at 1.
	/// </summary>
	[Fact]
	public void TheFadeStartsOpaqueAndMovesByFadeSpeedBothWaysClampedWhileTimeIsStopped () {
		Engine.Reset ("level1");
		SceneFade fade = World.Add<SceneFade> ("SceneFade");
		fade.fadeSpeed = 0.5f;
		Time.timeScale = 0;
		Engine.Frame (1f);
		Assert.Equal (0.5f, GUI.color.a);
		Engine.Frame (2f);
		Assert.Equal (0f, GUI.color.a);
		Assert.Equal (0.5f, fade.BeginFade (1));
		Engine.Frame (1f);
		Assert.Equal (0.5f, GUI.color.a);
		Engine.Frame (2f);
		Assert.Equal (1f, GUI.color.a);
	}

	/// <summary>
	/// "Player Colliders" enters a T in the scene from; after the fade time the player, cameras and
	/// HUD are in the scene to, with the player and camera at their x.
	/// </summary>
	static void Go<T> (string to, float x, float camX, bool level2 = false, string from = "level2", string ui = "UI Messages Text") where T : MonoBehaviour, new() {
		PlayerController player = World.Player (from);
		Transform cam = GameObject.Find ("Player Cam").transform;
		cam.parent = GameObject.Find ("Cams").transform;
		player.level2 = level2;
		player.cam = true;
		// "Poison Tutorial" is present only when leaving level1.
		if (from == "level1") {
			World.Add<UIMessagePoison> ("Poison Tutorial");
		}
		World.Text ("UI Message").text = "Hi";
		T tele = World.Add<T> ("Tele");
		// The teleporter gets one frame to initialise before it is touched.
		Engine.Frame (0.5f);
		World.Touch (tele, GameObject.Find ("Player Colliders"));
		Engine.Frame (0.5f);
		Assert.Equal (from, Scene ());
		Engine.Frame (0.5f);
		Assert.Equal (to, Scene ());
		Assert.Equal (1f, GUI.color.a);
		Assert.False (player.cam);
		Assert.Equal (x, player.transform.position.x, 3);
		Assert.Equal (camX, cam.localPosition.x, 3);
		foreach (string name in new[] { "Player", "Player Cam", "Player Text", "Health Slider", ui }) {
			Assert.NotNull (GameObject.Find (name));
		}
	}

	/// <summary>
	/// Both teleporters clear the "Hi" message.
	/// </summary>
	[Fact]
	public void TeleAndTeleToWorkshopClearTheMessageAndCarryThePlayerOver () {
		Go<Tele> ("level2", -11.65f, -8.27f, from: "level1", ui: "UI Message");
		Assert.Equal ("", World.Text ("UI Message").text);
		Go<TeleToWorkshop> ("workshop", 0, 3, ui: "UI Message");
		Assert.Equal ("", World.Text ("UI Message").text);
	}

	/// <summary>
	/// The return routes differ slightly in landing point, as the two camera heights 0.241 and 0.24
	/// show.
	/// </summary>
	[Fact]
	public void TheReturnTeleportersLoadTheirScene () {
		Go<TeleHallwayReturn> ("hallwayreturn", -11, -7.697f, from: "hallway infinite");
		Go<TeleLevel2ReturnTo1> ("level1return", 17.13f, 14.19f, from: "level2return");
		Assert.Equal (0.241f, GameObject.Find ("Player Cam").transform.localPosition.y, 3);
		Go<TeleLevel2To1> ("level1return", 17.6f, 14.25f);
		Assert.Equal (0.24f, GameObject.Find ("Player Cam").transform.localPosition.y, 3);
	}

	/// <summary>
	/// With the level2 flag set, these teleporters send the player to "hallway" or "level2return";
	/// without it, to "level2". The landing x is the same for both targets in most cases.
	/// </summary>
	[Fact]
	public void TeleportersChooseTheirSceneByTheLevelTwoFlagBothWays () {
		Go<TeleHallway> ("hallway", -11, -7.697f, true, "level1return");
		Go<TeleHallway> ("level2", -11, -8.25f, false, "level1return");
		Go<TeleHallwayTo2> ("level2return", 5.25f, 1.789f, true, "hallwayreturn");
		Go<TeleHallwayTo2> ("level2", 5.25f, 1.789f, false, "hallwayreturn");
		Go<TeleLevel1ReturnTo2> ("level2return", -11.65f, -8.27f, true, "level1return");
		Go<TeleLevel1ReturnTo2> ("level2", -11.65f, -8.27f, false, "level1return");
	}

	/// <summary>
	/// Every teleporter type sits on one object, and a collider with any other name triggers none
	/// of them.
	/// </summary>
	[Fact]
	public void AColliderOfAnotherNameMovesNobody () {
		PlayerController player = World.Player ("level2");
		player.cam = true;
		GameObject tele = World.Make ("Tele");
		tele.AddComponent<Tele> ();
		tele.AddComponent<TeleHallway> ();
		tele.AddComponent<TeleHallwayTo2> ();
		tele.AddComponent<TeleHallwayReturn> ();
		tele.AddComponent<TeleLevel1ReturnTo2> ();
		tele.AddComponent<TeleLevel2ReturnTo1> ();
		tele.AddComponent<TeleLevel2To1> ();
		tele.AddComponent<TeleToWorkshop> ();
		tele.AddComponent<TeleToClock> ();
		tele.AddComponent<TeleHallwayToHallway> ();
		tele.AddComponent<TeleHallwayToHallwayRight> ();
		Engine.Frame (0.5f);
		World.Touch (tele.transform, World.Collider ("Other"));
		World.Run (2f, 0.5f);
		Assert.Equal ("level2", Scene ());
		Assert.True (player.cam);
		Assert.Equal (new Vector3 (0, 0, 0), player.transform.position);
		Assert.Equal ("", World.Text ("UI Message").text + World.Text ("UI Messages Text").text);
	}

	/// <summary>
	/// With level2 set, the way back shows a refusal for 3 s and leaves the player in place.
	/// Without shieldItem, the boss door shows a hint for 5 s. With it, the door clears the
	/// message, loads the boss room a second later, hides "Cams" and puts the player at (0, 1.4).
	/// </summary>
	[Fact]
	public void TheWayBackRefusesAfterLevelTwoAndTheBossDoorHintsUntilTheShieldOpensIt () {
		PlayerController player = World.Player ("level2");
		player.level2 = true;
		GameObject cams = GameObject.Find ("Cams"), me = GameObject.Find ("Player Colliders");
		TeleLevel2To1 back = World.Add<TeleLevel2To1> ("Back");
		TeleToClock door = World.Add<TeleToClock> ("Door");
		Text messages = World.Text ("UI Messages Text"), message = World.Text ("UI Message");
		Engine.Frame (0.5f);
		World.Touch (back, me);
		Assert.Equal ("Hey, you can't go back now!, Turn around and go that way instead!", messages.text);
		Engine.Frame (2.9f);
		Assert.NotEmpty (messages.text);
		Engine.Frame (0.1f);
		Assert.Empty (messages.text);
		World.Touch (door, me);
		Assert.Equal ("Look around the room more. You might be missing something important!", message.text);
		Engine.Frame (4.9f);
		Assert.NotEmpty (message.text);
		Engine.Frame (0.1f);
		Assert.Empty (message.text);
		Assert.Equal ("level2", Scene ());
		Assert.Equal (new Vector3 (0, 0, 0), player.transform.position);

		player.shieldItem = true;
		message.text = "Hi";
		World.Touch (door, me);
		Assert.Empty (message.text);
		Engine.Frame (1f);
		Assert.Equal ("Clock Tower Boss Room", Scene ());
		Assert.True (cams && !cams.activeSelf);
		Assert.NotNull (GameObject.Find ("Player"));
		Assert.Equal (new Vector3 (0, 1.4f, 0), player.transform.position, new VectorComparer ());
	}

	/// <summary>
	/// The hallway teleporters react to "UIMessageCollider", a child of the player.
	/// </summary>
	static void Hall (string scene) {
		World.Player (scene);
		GameObject.Find ("Player Cam").transform.parent = GameObject.Find ("Cams").transform;
		World.Make ("UIMessageCollider", parent: GameObject.Find ("Player")).AddComponent<BoxCollider2D> ();
	}

	/// <summary>
	/// Adds a SceneFade only when none exists, then checks the scene and hallCount a second after
	/// contact.
	/// </summary>
	static void Pass<T> (string to, int count) where T : MonoBehaviour, new() {
		if (!GameObject.Find ("SceneFade")) {
			World.Add<SceneFade> ("SceneFade");
		}
		T tele = World.Add<T> ("Hall");
		Engine.Frame (0.5f);
		World.Touch (tele, GameObject.Find ("UIMessageCollider"));
		Engine.Frame (1f);
		Assert.Equal (to, Scene ());
		Assert.Equal (count, GameObject.Find ("Player").GetComponent<PlayerController> ().hallCount);
	}

	/// <summary>
	/// Each pass into "hallway infinite" raises hallCount. The fifth pass, left or right, goes to
	/// "escapehallway" and resets the count to 0. A right pass from "hallway" itself stays there at
	/// 0.
	/// </summary>
	[Fact]
	public void TheHallwayLoopCountsPassesEscapesOnTheFifthAndStartsAgain () {
		Hall ("hallwayreturn");
		Pass<TeleHallwayToHallway> ("hallway infinite", 1);
		Hall ("hallway");
		Pass<TeleHallwayToHallwayRight> ("hallway", 0);
		Pass<TeleHallwayToHallway> ("hallway infinite", 1);
		Pass<TeleHallwayToHallwayRight> ("hallway infinite", 2);
		Pass<TeleHallwayToHallway> ("hallway infinite", 3);
		Pass<TeleHallwayToHallway> ("hallway infinite", 4);
		Pass<TeleHallwayToHallway> ("escapehallway", 0);
		Pass<TeleHallwayToHallwayRight> ("hallway infinite", 1);
		for (int i = 2; i < 5; i++) {
			Pass<TeleHallwayToHallway> ("hallway infinite", i);
		}
		Pass<TeleHallwayToHallwayRight> ("escapehallway", 0);
		Pass<TeleHallwayToHallway> ("hallway infinite", 1);
	}
}
