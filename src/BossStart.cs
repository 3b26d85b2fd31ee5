/*
 * Starts the clock boss fight the first time the player's collider enters this trigger. Over about
 * five seconds the coroutine fades in the face, which Update brightens by 2 alpha per second until
 * it is fully opaque. It then wakes the hands, pendulum and bell labels, roars, activates the boss
 * script and the hour hand's firing, and finally destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossStart : MonoBehaviour {

	public bool showFace;
	public float alpha;
	public GameObject face;
	public GameObject hour, minute, pendulum;
	public GameObject player;
	public AudioSource roar;
	public GameObject bossScript;

	public Text CBell, RBell, LBell;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		roar = GameObject.Find ("Roar").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (showFace == true) {
			Color color = face.GetComponent<SpriteRenderer> ().color;
			color.a += 2 * Time.deltaTime;
			face.GetComponent<SpriteRenderer> ().color = color;
			alpha = face.GetComponent<SpriteRenderer> ().color.a;
			if (face.GetComponent<SpriteRenderer> ().color.a >= 1) {
				showFace = false;
			}
		}
	}

	IEnumerator OnTriggerEnter2D(Collider2D other) {
		// bossStart is set before the first wait, so entering the trigger again during the
		// sequence does not restart it.
		if (other.name == "Player Colliders" && !player.GetComponent<PlayerController>().bossStart) {
			player.GetComponent<PlayerController> ().bossStart = true;
			yield return new WaitForSeconds (1f);
			showFace = true;
			hour.GetComponent<Follow2> ().enabled = true;
			minute.GetComponent<Follow2> ().enabled = true;
			pendulum.GetComponent<Swing> ().enabled = true;
			CBell.enabled = true;
			LBell.enabled = true;
			RBell.enabled = true;
			yield return new WaitForSeconds (3f);
			if (!roar.isPlaying) {
				roar.PlayOneShot (roar.clip);
			}
			bossScript.SetActive (true);
			yield return new WaitForSeconds (1f);
			hour.GetComponent<BossFire> ().enabled = true;
			Destroy (gameObject);
		}
	}
}
