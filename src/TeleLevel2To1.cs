using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Trigger leading from level 2 back to level 1. It only allows the trip while level 2 has not been
/// started.
/// </summary>
public class TeleLevel2To1 : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
    public GameObject UIMessages;
	public GameObject camerapos;

	void Start() {
        //Find all game objects
		player = GameObject.Find ("Player");
		cams = GameObject.Find ("Cams");
		playertext = GameObject.Find ("Player Text");
		HUD = GameObject.Find("Health Slider");
		UIMessages = GameObject.Find ("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
	}

	IEnumerator OnTriggerEnter2D(Collider2D other) {



		if (other.name == "Player Colliders") {

            //if player has not started level2 go back to the level1 return scene
			if (player.GetComponent<PlayerController> ().level2 == false) {
				float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
				yield return new WaitForSeconds(fadeTime);
				Application.LoadLevel ("level1return");

                //keep game objects
				DontDestroyOnLoad (player);
				DontDestroyOnLoad (cams);
				DontDestroyOnLoad (playertext);
			    DontDestroyOnLoad (HUD);
				DontDestroyOnLoad (UIMessages);

				player.GetComponent<PlayerController>().cam = false;

				// The player is placed first, so the camera takes its height from the arrival point.
				player.transform.position = new Vector3 (17.6f, -0.26f, player.transform.position.z);
				//Reset cameras
				camerapos.transform.localPosition = new Vector3(14.25f, player.transform.position.y + 0.5f, camerapos.transform.localPosition.z);
				
			}
			//if playersenters area comment about not being able to go back
			if (player.GetComponent<PlayerController> ().level2) {
				UIMessages.GetComponentInChildren<Text> ().text = "Hey, you can't go back now!, Turn around and go that way instead!";
				yield return new WaitForSeconds (3f);
				UIMessages.GetComponentInChildren<Text> ().text = "";
			}
		}
	}
}
