using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Lets the player into the Clock Tower Boss Room only when PlayerController.shieldItem is set.
/// Without the shield it shows a hint for five seconds instead. Start finds the shared objects by
/// name, with the message object named UI Message. When the player passes, the message is cleared
/// and the screen fades. The boss room load is requested, the shared objects are kept, the camera
/// rig is switched off and the player is placed.
/// </summary>
public class TeleToClock : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
    public GameObject UIMessages;
	public GameObject uiMessageColl;
	public GameObject camerapos;

    void Start() {
        //grab game objects
        player = GameObject.Find("Player");
        cams = GameObject.Find("Cams");
        playertext = GameObject.Find("Player Text");
        HUD = GameObject.Find("Health Slider");
        // The shield branch reads the Text on this object itself, while the hint branch uses
        // GetComponentInChildren.
        UIMessages = GameObject.Find("UI Message");
		camerapos = GameObject.Find ("Player Cam");
		uiMessageColl = GameObject.Find ("UIMessageCollider");
    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {



        if (other.name == "Player Colliders") {



            if (player.GetComponent<PlayerController>().shieldItem) {
				//Delete comment
				UIMessages.GetComponent<Text> ().text = "";

				float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
				yield return new WaitForSeconds(fadeTime);

                Application.LoadLevel("Clock Tower Boss Room");

				//Keep game objects
                DontDestroyOnLoad(player);
                DontDestroyOnLoad(cams);
                DontDestroyOnLoad (playertext);
				// The parent of the message object is kept, not the message object itself.
				DontDestroyOnLoad(UIMessages.transform.parent);
                DontDestroyOnLoad(HUD);

				player.GetComponent<PlayerController> ().cam = false;

				//new camera layout
				cams.SetActive(false);
				player.transform.position = new Vector3 (0f, 1.4f, 0f);

                //This scene will have no camera movement
            }
            //if they player has not found shield tell them to look around more
            else if (!player.GetComponent<PlayerController>().shieldItem) {
                // Entering the trigger again while the hint is up starts a second coroutine. The
                // first one's clear after five seconds can then blank the text early.
                UIMessages.GetComponentInChildren<Text>().text = "Look around the room more. You might be missing something important!";
                yield return new WaitForSeconds(5);
                UIMessages.GetComponentInChildren<Text>().text = "";
            }
        }
	}
}
