/*
 * Moves the player to the hallwayreturn scene after a screen fade, once an object named Player
 * Colliders enters this trigger. Start looks up the shared player, camera and UI objects by name.
 * The trigger coroutine waits for the fade, requests the load, keeps those objects alive through
 * it and sets the arrival position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TeleHallwayReturn : MonoBehaviour {

    public GameObject player;
    public GameObject cams;
    public GameObject playertext;
    public GameObject HUD;
	public GameObject UIMessages;
	public GameObject camerapos;

	void Start() {
        //Same function as any other go back to this scene teleporter
		player = GameObject.Find ("Player");
		cams = GameObject.Find ("Cams");
		playertext = GameObject.Find("Player Text");
		HUD = GameObject.Find("Health Slider");
		UIMessages = GameObject.Find("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
	}

	IEnumerator OnTriggerEnter2D(Collider2D other) {

        if (other.name == "Player Colliders") {

			// BeginFade returns how long the fade lasts, and the wait uses it so the load starts
			// only once the screen is covered.
			float fadeTime = GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
			yield return new WaitForSeconds(fadeTime);

            Application.LoadLevel("hallwayreturn");

            // The new scene finishes loading on a later frame, so these objects can still be kept
            // after the load call.
            DontDestroyOnLoad (player);
            DontDestroyOnLoad (cams);
			DontDestroyOnLoad (playertext);
			DontDestroyOnLoad(HUD);
			DontDestroyOnLoad(UIMessages);

			player.GetComponent<PlayerController>().cam = false;

			// Only x and y of the camera's local position change. Its z is kept, while the player
			// gets a fixed world position.
			camerapos.transform.localPosition = new Vector3(-7.697f, 15.1f, camerapos.transform.localPosition.z);
			player.transform.position = new Vector3 (-11f, 13.94f, -1.2f);
        }
	}
}
