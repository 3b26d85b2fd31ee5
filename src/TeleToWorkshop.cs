using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Takes the player into the workshop scene once Player Colliders enters the trigger. Any UI
/// message is cleared, the screen fades, the load is requested and the shared objects are kept. The
/// player is set to the origin area and the camera to a fixed local offset.
/// </summary>
public class TeleToWorkshop : MonoBehaviour {
    
    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
    public GameObject UIMessages;
	public GameObject uiMessageColl;
	public GameObject camerapos;

    void Start() {
        //Grab game objects
        player = GameObject.Find("Player");
        cams = GameObject.Find("Cams");
        playertext = GameObject.Find("Player Text");
        HUD = GameObject.Find("Health Slider");
        UIMessages = GameObject.Find("UI Message");
		camerapos = GameObject.Find ("Player Cam");
		uiMessageColl = GameObject.Find ("UIMessageCollider");
    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {
        if (other.name == "Player Colliders") {
			// The message is cleared before the fade starts, so no text stays on screen through
			// it.
			UIMessages.GetComponent<Text> ().text = "";
			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
            Application.LoadLevel("workshop");
            //keep game objects
            DontDestroyOnLoad (player);
            DontDestroyOnLoad (cams);
            DontDestroyOnLoad (playertext);
			// As with the clock teleporter, the message object's parent is kept rather than the
			// message object.
			DontDestroyOnLoad (UIMessages.transform.parent);
            DontDestroyOnLoad (HUD);

			player.GetComponent<PlayerController>().cam = false;

			//new player start
			camerapos.transform.localPosition = new Vector3(3f, 2.5f, camerapos.transform.localPosition.z);
			player.transform.position = new Vector3 (0f, 1.4f, 0f);
        }
	}
}
