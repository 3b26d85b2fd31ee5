using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the "Start" scene: builds the title screen and the intro with the
/// fields the scene's inspector sets, clicks Start, and runs frames of 1/60 s until the intro has
/// loaded the next scene. Prints each narration line as it stood before it was cleared, then the
/// scene that loaded.
/// </summary>
public static class Program {

	static GameObject Make (string name, string tag = "Untagged") {
		return new GameObject (name) { tag = tag };
	}

	public static void Main () {
		Engine.Reset ("Start");
		Make ("SceneFade").AddComponent<SceneFade> ().sceneFade = new Texture2D (1, 1);

		GameObject title = Make ("Title");
		title.AddComponent<AudioSource> ().clip = AudioClip.Create ("beep", 4410, 1, 44100, false);
		GameObject prompt = Make ("Prompt");
		prompt.transform.parent = title.transform;
		prompt.AddComponent<Text> ().text = "Press Start";
		Start start = title.AddComponent<Start> ();
		start.strobeAmount = 2;
		start.titleText = Make ("Title Text").AddComponent<Text> ();
		start.logo = Make ("Logo");
		start.logo.AddComponent<SpriteRenderer> ();
		start.credits = Make ("Credits");
		start.quit = Make ("Quit");

		GameObject sun = Make ("Sun");
		sun.AddComponent<LensFlare> ().brightness = 100;
		GameObject moon = Make ("Moon");
		moon.AddComponent<Orbit> ().sun = sun.transform;
		for (int i = 0; i < 2; i++) {
			Make ("Laser", "Laser").AddComponent<SpriteRenderer> ();
		}

		GameObject intro = Make ("Intro");
		Text narration = intro.AddComponent<Text> ();
		Introduction introduction = intro.AddComponent<Introduction> ();
		introduction.start = start;
		introduction.text = Make ("Skip Prompt").AddComponent<Text> ();
		introduction.sun = sun;
		introduction.moon = moon;
		introduction.point = Make ("Point").transform;
		introduction.r1 = Make ("r1", "NoX");
		introduction.r1.transform.position = new Vector3 (-2, 0, 0);
		introduction.r2 = Make ("r2", "NoX");
		introduction.r2.transform.position = new Vector3 (2, 0, 0);
		introduction.r1.SetActive (false);
		introduction.r2.SetActive (false);
		introduction.music = Make ("Music").AddComponent<AudioSource> ();
		intro.SetActive (false);
		start.introTextObj = intro;

		start.Starting ();
		string line = "";
		while (SceneManager.GetActiveScene ().name == "Start") {
			Engine.Frame (1 / 60f);
			// A line is cleared and the next one's first letter typed in the same frame.
			if (!narration.text.StartsWith (line)) {
				Console.WriteLine (line);
			}
			line = narration.text;
		}
		Console.WriteLine (SceneManager.GetActiveScene ().name);
	}
}
