/*
 * Pulses the sprite's red channel with the sine of accumulated time times cyclePerPeriod, offset
 * by the current frame's deltaTime.
 */
using UnityEngine;

public class ColorCycle2 : MonoBehaviour {

	public float perioid;
	public float cyclePerPeriod;

	// Update is called once per frame
	void Update () {
		perioid = perioid + Time.deltaTime;
		float v = Mathf.Sin (perioid * cyclePerPeriod);
		Color color = GetComponent<SpriteRenderer>().color;
		color.r = v + Time.deltaTime;
		GetComponent<SpriteRenderer> ().color = color;
	}
}
