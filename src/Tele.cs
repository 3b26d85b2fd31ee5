/*
 * Carries the player from level1 into level2. Update finds the player, cameras, text, HUD and
 * messages by name every frame. On touching "Player Colliders" it clears the messages, fades out,
 * loads level2, keeps those objects across the load and places the camera and player.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tele : MonoBehaviour {
	public GameObject player;
	public GameObject cams;
	public GameObject playertext;
	public GameObject HUD;
	public GameObject UIMessages;
	public GameObject camerapos;
	public GameObject UICollider;
	public UIMessagePoison UIPoision;


	void Update () {
		// These lookups run every frame, so a renamed object gives a null reference here.
		player = GameObject.Find("Player");
		cams = GameObject.Find("Cams");
		playertext = GameObject.Find("Player Text");
		HUD = GameObject.Find("Health Slider");
		UIMessages = GameObject.Find ("UI Message");
		camerapos = GameObject.Find ("Player Cam");
		UICollider = GameObject.Find ("UIMessageCollider");
		if(SceneManager.GetActiveScene().name == "level1")
		{
			UIPoision = GameObject.Find("Poison Tutorial").GetComponent<UIMessagePoison>();
		}
	}

	IEnumerator OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "Player Colliders")
		{
			if(SceneManager.GetActiveScene().name == "level1")
			{
				// In level1 this stops the poison tutorial's typing coroutine, so no text is
				// written after the message has been cleared.
				UIPoision.StopCoroutine("TypeText");
			}
			UIMessages.GetComponent<Text>().text = String.Empty;
			// BeginFade returns the fade time, so the scene load waits until the fade has
			// finished.
			float fadeTime = GameObject.Find("SceneFade").GetComponent<SceneFade>().BeginFade(1);
			yield return new WaitForSeconds(fadeTime);
			// Loading with Application.LoadLevel completes at the end of the frame, so the
			// DontDestroyOnLoad calls that follow still keep these objects.
			Application.LoadLevel("level2");
			DontDestroyOnLoad(player);
			DontDestroyOnLoad(cams);
			DontDestroyOnLoad(playertext);
			DontDestroyOnLoad(UIMessages.transform.parent);
			DontDestroyOnLoad(HUD);
			player.GetComponent<PlayerController>().cam = false;
			// Fixed starting positions for the camera and the player in level2.
			camerapos.transform.localPosition = new Vector3(-8.27f, 14.8359f, camerapos.transform.localPosition.z);
			player.transform.position = new Vector3 (-11.65f, 13.95f, -0f);
		}
	}

}
