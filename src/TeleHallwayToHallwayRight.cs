using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the same hallway loop as the left-hand teleporter, but starts from the hallway infinite or
/// escapehallway scenes. It has no branch for the first hallway or for hallwayreturn, so from any
/// other scene it requests no load. The shared objects are still kept and placed there. Player and
/// camera end at a fixed point further to the right than the left-hand teleporter's arrival point.
/// </summary>
public class TeleHallwayToHallwayRight : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
    public GameObject UIMessages;
	public GameObject camerapos;
    
    void Start() {
        //Find game objects
        player = GameObject.Find("Player");
        cams = GameObject.Find("Cams");
        playertext = GameObject.Find("Player Text");
        HUD = GameObject.Find("Health Slider");
        UIMessages = GameObject.Find("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {



        // The trigger fires for the object named UIMessageCollider.
        if (other.name == "UIMessageCollider") {

			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
            //if in hallway end continue the loop
            if (SceneManager.GetActiveScene().name == "hallway infinite") {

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

			camerapos.transform.localPosition = new Vector3(-7.697f, 14.8255f, camerapos.transform.localPosition.z);
			// The arrival x of -4.442 differs from the other hallway teleporter's -11. The camera
			// position is the same for both.
			player.transform.position = new Vector3 (-4.442f, 13.932f, -1.2f);
        }
	}
}
