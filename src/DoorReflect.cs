/*
 * Unless noReflect is set, records a Bullet or MovingBullet that enters this trigger. The next
 * Update points its Movement along this object's right vector and turns it 180 degrees.
 */
using UnityEngine;

public class DoorReflect : MonoBehaviour {

	public bool reflect;
	public bool noReflect;
	public GameObject reflecter;
	public GameObject reflected;

	// Update is called once per frame
	void Update () {
		if (reflect == true) {
			reflected.GetComponent<Movement>().direction = reflecter.transform.right;
			reflected.transform.Rotate (0, 0, 180);
			reflect = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Bullet" || other.tag == "MovingBullet") {
			if (noReflect == false) {
				reflecter = gameObject;
				reflected = other.gameObject;
				reflect = true;
			}
		}
	}

}
