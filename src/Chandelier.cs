/*
 * A Poison-tagged contact makes the chandelier kinematic and enables its box collider. An object
 * named Head, when this object's own body is not kinematic, shifts the chandelier 0.84 right and
 * is destroyed.
 */
using UnityEngine;

public class Chandelier : MonoBehaviour {

	public GameObject chandelier;

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Poison") {
			chandelier.GetComponent<Rigidbody2D> ().isKinematic = true;
			chandelier.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (other.name == "Head" && !gameObject.GetComponent<Rigidbody2D>().isKinematic) {
			chandelier.GetComponent<Transform> ().position = new Vector3 (chandelier.transform.position.x + 0.84f, chandelier.transform.position.y, chandelier.transform.position.z);
			Destroy (other.gameObject);
		}
	}
}
