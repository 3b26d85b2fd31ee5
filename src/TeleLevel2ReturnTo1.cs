using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger that fades out and returns the player to "level1return".
/// </summary>
public class TeleLevel2ReturnTo1 : MonoBehaviour {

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



		// Only "Player Colliders" starts the fade and the scene change.
		if (other.name == "Player Colliders") {

			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
			Application.LoadLevel("level1return");

			//Keep game objects
			DontDestroyOnLoad (player);
			DontDestroyOnLoad (cams);
			DontDestroyOnLoad (playertext);
			DontDestroyOnLoad (HUD);
			DontDestroyOnLoad (UIMessages);

			player.GetComponent<PlayerController>().cam = false;

			// The player's z is kept. Only x and y are set for the arrival point, before the camera
			// takes its height from it.
			player.transform.position = new Vector3 (17.13f, -0.259f, player.transform.position.z);
			//Reset cameras
			camerapos.transform.localPosition = new Vector3(14.19f, player.transform.localPosition.y + 0.5f, camerapos.transform.localPosition.z);
		}
	}
}
