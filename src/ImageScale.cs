/*
 * Scales this object to the screen's pixel width and height once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageScale : MonoBehaviour {

	void Start () {
		transform.localScale = new Vector2 (Screen.width, Screen.height);
	}
}
