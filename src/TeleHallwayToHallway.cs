/*
 * Runs a looping hallway. It checks which scene is active and requests the next one, then adds to
 * or resets the PlayerController's hallCount. On a hallway infinite pass, once the count reaches 5
 * it sends the player to escapehallway and sets the count to zero. Start gathers the shared
 * objects. The trigger coroutine fades out, chooses the scene, keeps the shared objects through
 * the load and puts player and camera at the hallway's start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TeleHallwayToHallway : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
	public GameObject UIMessages;
	public GameObject uiMessageColl;
	public GameObject camerapos;
    public bool goToOtherHall;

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

		// This teleporter reacts to the object named UIMessageCollider, not to Player Colliders.
		if (other.name == "UIMessageCollider") {

			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);

            //if on hallway, start going to hallway end scene
            if (SceneManager.GetActiveScene().name == "hallway") {

                Application.LoadLevel("hallway infinite");

                // Leaving hallway, hallwayreturn or escapehallway each adds one to hallCount.
                // Leaving hallway infinite also adds one before the limit test below.
                player.GetComponent<PlayerController>().hallCount += 1;
            }
            //if in hallway end continue the loop
            if (SceneManager.GetActiveScene().name == "hallway infinite") {

                Application.LoadLevel("hallway infinite");

                player.GetComponent<PlayerController>().hallCount += 1;
            }
            //if back to hallway later start a new loop
            if (SceneManager.GetActiveScene().name == "hallwayreturn") {

                Application.LoadLevel("hallway infinite");

                player.GetComponent<PlayerController>().hallCount += 1;
            }
        //if while in hallway end hit limit stop the loop
            if(SceneManager.GetActiveScene().name == "hallway infinite" && player.GetComponent<PlayerController>().hallCount >= 5) {
                Application.LoadLevel("escapehallway");
                player.GetComponent<PlayerController>().hallCount = 0;
            }
        //beginning to run in a loop
            if (SceneManager.GetActiveScene().name == "escapehallway") {

                Application.LoadLevel("hallway infinite");

                player.GetComponent<PlayerController>().hallCount += 1;
            }

            //keep Game objects
            DontDestroyOnLoad (player);
            DontDestroyOnLoad (cams);
            DontDestroyOnLoad (playertext);
            DontDestroyOnLoad (HUD);
			DontDestroyOnLoad (UIMessages);

			player.GetComponent<PlayerController>().cam = false;


			// Every branch ends at the same arrival point, with the camera's z kept.
			camerapos.transform.localPosition = new Vector3(-7.697f, 14.8255f, camerapos.transform.localPosition.z);
			player.transform.position = new Vector3 (-11f, 13.932f, -1.2f);
        }
	}
}
