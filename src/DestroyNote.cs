/*
 * Each frame, finds NoteObj and starts a coroutine. After 0.8 seconds that coroutine clears the
 * note's noSpawn flag and destroys star-tagged objects. Touching a trigger tagged 1 sets the audio
 * pitch to 0.75.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyNote : MonoBehaviour {

	public GameObject noteObj;

	// Update is called once per frame
	void Update () {
		noteObj = GameObject.Find ("NoteObj");
		StartCoroutine ("Destroy");	
	}
		
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "1") {
			GetComponent <AudioSource> ().pitch = .75f;
		}
	}

	IEnumerator Destroy() {	
		yield return new WaitForSeconds (.8f);
		noteObj.GetComponent<Note> ().noSpawn = false;
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("star");
		foreach (GameObject x in objs) {
		Destroy (x);
		}
	}
}
