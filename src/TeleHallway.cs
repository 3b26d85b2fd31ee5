/*
 * Moves the player onward after a fade, choosing the scene from the PlayerController's level2
 * flag. Start finds the objects once, by name. On touching "Player Colliders" it loads "hallway"
 * if level2 is true and "level2" otherwise. It keeps the player, cameras, text, HUD and messages
 * across the load and then places them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeleHallway : MonoBehaviour {
	public GameObject player;
	public GameObject cams;
	public GameObject playertext;
	public GameObject HUD;
	public GameObject UIMessages;
	public GameObject camerapos;
	
	
	void Start () {
		player = GameObject.Find("Player");
		cams = GameObject.Find("Cams");
		playertext = GameObject.Find("Player Text");
		HUD = GameObject.Find("Health Slider");
		UIMessages = GameObject.Find("UI Messages Text");
		camerapos = GameObject.Find ("Player Cam");
	}

	IEnumerator OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "Player Colliders")
		{
			float fadeTime = GameObject.Find("SceneFade").GetComponent<SceneFade>().BeginFade(1);
			yield return new WaitForSeconds(fadeTime);
			// The flag is read after the wait, so the player's state at the end of the fade
			// decides the scene.
			if(player.GetComponent<PlayerController>().level2)
			{
				Application.LoadLevel("hallway");
			}
			if(!player.GetComponent<PlayerController>().level2)
			{
				Application.LoadLevel("level2");
			}
			DontDestroyOnLoad(player);
			DontDestroyOnLoad(cams);
			DontDestroyOnLoad(playertext);
			DontDestroyOnLoad(HUD);
			DontDestroyOnLoad(UIMessages);
			player.GetComponent<PlayerController>().cam = false;
			// Only the camera's x differs between the two scenes: -7.697 for hallway and -8.25 for
			// level2.
			if(player.GetComponent<PlayerController>().level2)
			{
				camerapos.transform.localPosition = new Vector3(-7.697f, 15.1f, camerapos.transform.localPosition.z);
			}
			if(!player.GetComponent<PlayerController>().level2)
			{
				camerapos.transform.localPosition = new Vector3(-8.25f, 15.1f, camerapos.transform.localPosition.z);
			}
			// The player lands at the same point whichever scene was loaded.
			player.transform.position = new Vector3 (-11f, 13.94f, -1.2f);
		}
	}
	
}
