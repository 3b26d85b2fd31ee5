/*
 * While a Door-tagged object overlaps, each physics step starts Fade. Fade lowers the sprite's
 * alpha by one frame's worth and hides the object 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeSprite : MonoBehaviour {
	public Color color;
	public GameObject UiSpeech;

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "Door") {
			StartCoroutine ("Fade");
		}
	}

	IEnumerator Fade() {
		Color color = GetComponent<SpriteRenderer>().color;
		color.a -= 1 * Time.deltaTime;
		GetComponent<SpriteRenderer> ().color = color;
		yield return new WaitForSeconds (1.5f);
		gameObject.SetActive (false);
	}
}
