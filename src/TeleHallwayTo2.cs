/*
 * Moves the player into level2 or level2return after a fade, when Player Colliders enters the
 * trigger. The choice comes from the PlayerController's level2 flag. The player, cameras, player
 * text, health slider and UI message text are found by name in Start. They are kept through the
 * load and then placed at a fixed arrival point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TeleHallwayTo2 : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
    public GameObject UIMessages;
	/// <summary>
	/// uiMessageColl is looked up in Start but not used in the trigger.
	/// </summary>
	public GameObject uiMessageColl;
	public GameObject camerapos;

    void Start() {
        //Find game objects
        player = GameObject.Find("Player");
        cams = GameObject.Find("Cams");
        playertext = GameObject.Find("Player Text");
        HUD = GameObject.Find("Health Slider");
        UIMessages = GameObject.Find("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
		uiMessageColl = GameObject.Find ("UIMessageCollider");
    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {



        if (other.name == "Player Colliders") {

			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
            //If the player has already started level2 load the level2 return scene
            if (player.GetComponent<PlayerController>().level2) {
                Application.LoadLevel("level2return");
            }
            //If the player has not started level 2 start it up
            if (!player.GetComponent<PlayerController>().level2) {

                Application.LoadLevel("level2");
            }

            //keep Game objects
            DontDestroyOnLoad (player);
            DontDestroyOnLoad (cams);
            DontDestroyOnLoad (playertext);
            DontDestroyOnLoad (HUD);
            DontDestroyOnLoad (UIMessages);

			// The flag is cleared before the camera and player are placed for the new scene.
			player.GetComponent<PlayerController>().cam = false;

			// The camera keeps its own z, and only its local x and y are set. The player is put at
			// a fixed world point near the scene's left entrance.
			camerapos.transform.localPosition = new Vector3(1.789f, 14.8365f, camerapos.transform.localPosition.z);
			player.transform.position = new Vector3 (5.25f, 13.945f, -1.2f);

        }
	}
}
