using UnityEngine;

/// <summary>
/// On "Player Colliders": while constantFlash is set, the player's sprite flashes.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public bool constantFlash;
	public float period;

	// Update is called once per frame
	void Update () {
		period = period + Time.deltaTime;
		if (constantFlash == true) {
			Color color = GetComponentInParent<SpriteRenderer> ().color;
			color.g = Mathf.Sin (period * 50f);
			color.b = Mathf.Sin (period * 50f);
			GetComponentInParent<SpriteRenderer> ().color = color;
		}
	}
}
