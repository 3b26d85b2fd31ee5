/*
 * Pulses the attached Light's blue channel with the sine of accumulated time times cyclePerPeriod,
 * offset by the frame's deltaTime.
 */
using UnityEngine;

public class ColorCycle : MonoBehaviour {

	public float perioid;
	public float cyclePerPeriod;

	// Update is called once per frame
	void Update () {
		perioid = perioid + Time.deltaTime;
		float v = Mathf.Sin (perioid * cyclePerPeriod);
		Color color = GetComponent<Light>().color;
		color.b = v + Time.deltaTime;
		GetComponent<Light> ().color = color;
	}
}
