/*
 * Rocks the object about its local z axis along a sine wave, moving up to angleOfSwing degrees
 * each way.
 */
using UnityEngine;

public class Swing : MonoBehaviour {
	public float angleOfSwing;
	public float swingCount;
	private float period;

	// Update is called once per frame
	void Update () {
		period += Time.deltaTime;
		var sinus = Mathf.Sin(period*swingCount);
		transform.localRotation = Quaternion.Euler(new Vector3(0,0,sinus*angleOfSwing));
	}
}
