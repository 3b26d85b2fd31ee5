/*
 * Tracks one bell's hit points, shows them in a UI text and reports its loss to the clock boss by
 * lowering bellCount. A hit from an object named "Reflected" costs one HP and starts a red flash.
 * While the flash lasts, further hits are ignored until damageTimer runs out and is reset from
 * damageTimerReset.
 */
using UnityEngine;
using UnityEngine.UI;

public class BellHealth : MonoBehaviour {

	public float HP;
	public float period;
	public bool flash;
	public float damageTimer, damageTimerReset;
	public Text text;
	public ClockBoss clockBoss;

	// Update is called once per frame
	void Update () {
		text.text = HP.ToString ();
		if (HP <= 0) {
			clockBoss.bellCount -= 1;

			// The boss shows its hurt state only while bells remain; clearing it on the last bell
			// lets ClockBoss move to its death animation.
			if (clockBoss.bellCount > 0) {
				clockBoss.damaged = true;
			} else if (clockBoss.bellCount <= 0) {
				clockBoss.damaged = false;
			}
				
			Destroy (text);
			Destroy (gameObject);
		}

		period = period + Time.deltaTime;
		if (flash == true) {
			Color color = GetComponent<SpriteRenderer>().color;
			color.g = Mathf.Sin (period * 50f);
			color.b = Mathf.Sin (period * 50f);
			GetComponent<SpriteRenderer> ().color = color;
			damageTimer -= 1 * Time.deltaTime;
			if (damageTimer <= 0) {
				damageTimer = damageTimerReset;
				flash = false;
				GetComponentInParent<SpriteRenderer> ().color = Color.white;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (flash == false && other.name == "Reflected") {
			Destroy (other.gameObject);
			flash = true;
			HP -= 1;
		}
	}
}
