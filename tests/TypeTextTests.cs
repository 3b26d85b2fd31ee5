/*
 * Checks timed typing of a UIText through the test engine. One test steps frames to see a letter
 * appear every 40 ms, with a beep on each letter but spaces. The other starts the poison message
 * typing, touches Tele with the player's colliders, and checks that the text freezes where it had
 * got.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The typed message, and Tele stopping the Poison Tutorial's typing.
/// </summary>
public class TypeTextTests {

	/// <summary>
	/// Builds a typer with the AudioSource it beeps through and the Text it writes into, both
	/// needed before TypeText starts.
	/// </summary>
	static UIText Typer<T> (string name, string textString) where T : UIText, new() {
		T typer = World.Add<T> (name);
		typer.gameObject.AddComponent<AudioSource> ();
		typer.UIMessage = World.Add<Text> (name + " Text");
		typer.textString = textString;
		return typer;
	}

	[Fact]
	public void TypeTextTypesALetterEachFortyMillisecondsWithABeepOnEachButSpaces () {
		Engine.Reset ("level1");
		UIText typer = Typer<UIText> ("Typer", "Hi there");
		AudioSource beep = typer.GetComponent<AudioSource> ();
		typer.StartCoroutine ("TypeText");
		// The first letter is written at once, before any frame runs.
		Assert.Equal ("H", typer.UIMessage.text);
		// Each later letter needs two 0.02 s frames: after the first the length is still i - 1,
		// after the second the text is the i-letter prefix. At i = 3 the new character is a space,
		// so beep must stay silent.
		for (int i = 2; i <= 8; i++) {
			// Stopped first so isPlaying reflects only the letter typed in this step.
			beep.Stop ();
			Engine.Frame (0.02f);
			Assert.Equal (i - 1, typer.UIMessage.text.Length);
			Engine.Frame (0.02f);
			Assert.Equal ("Hi there".Substring (0, i), typer.UIMessage.text);
			Assert.Equal ("Hi there" [i - 1] != ' ', beep.isPlaying);
		}
		World.Run (1f);
		Assert.Equal ("Hi there", typer.UIMessage.text);
	}

	[Fact]
	public void LeavingLevelOneThroughTeleStopsThePoisonTutorialWhereItHadGot () {
		World.Player ();
		UIText poison = Typer<UIMessagePoison> ("Poison Tutorial", "Careful, that is poison");
		Tele tele = World.Add<Tele> ("Tele");
		Engine.Frame (1 / 60f);
		poison.StartCoroutine ("TypeText");
		World.Run (0.2f);
		World.Touch (tele, GameObject.Find ("Player Colliders"));
		string typed = poison.UIMessage.text;
		World.Run (0.5f);
		// With the first letter at once and one more per 40 ms, 0.2 s gives about six letters, and
		// the range allows for frame timing.
		Assert.InRange (typed.Length, 4, 6);
		Assert.Equal (typed, poison.UIMessage.text);
	}
}
