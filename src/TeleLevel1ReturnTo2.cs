using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger from the level 1 return scene to level 2. It picks "level2return" or "level2" by the
/// level2 flag.
/// </summary>
public class TeleLevel1ReturnTo2 : MonoBehaviour {

	public GameObject player;
	public GameObject cams;
	public GameObject playertext;
	public GameObject HUD;
	public GameObject UIMessages;
	public GameObject camerapos;

	void Start() {
		//Find game objects
		player = GameObject.Find ("Player");
		cams = GameObject.Find ("Cams");
		playertext = GameObject.Find ("Player Text");
		HUD = GameObject.Find ("Health Slider");
		UIMessages = GameObject.Find ("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
	}

	IEnumerator OnTriggerEnter2D(Collider2D other) {



		// Only the player's collider object starts the fade and the scene change.
		if (other.name == "Player Colliders") {

			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
			//Delete lincoln message1
			UIMessages.GetComponentInChildren<Text>().text = "";
			//If the player has already started level2 load the level2 return scene
			if (player.GetComponent<PlayerController> ().level2) {
				Application.LoadLevel ("level2return");
			}
			//If the player has not started level 2 start it up (No game objects will be enabled first time loading level 2 causing
			//a few errors)
			if (!player.GetComponent<PlayerController> ().level2) {
				Application.LoadLevel ("level2");

			}
			//Delete lincoln message2
			UIMessages.GetComponentInChildren<Text>().text = "";

			//Keep game objects
			DontDestroyOnLoad (player);
			DontDestroyOnLoad (cams);
			DontDestroyOnLoad (playertext);
			DontDestroyOnLoad (UIMessages);
			DontDestroyOnLoad (HUD);

			player.GetComponent<PlayerController>().cam = false;


			//Reset cameras
			camerapos.transform.localPosition = new Vector3(-8.27f, 14.8359f, camerapos.transform.localPosition.z);
			// Unlike the hallway teleporters, z is set to 0 here.
			player.transform.position = new Vector3 (-11.65f, 13.95f, -0f);
		}
	}
}
