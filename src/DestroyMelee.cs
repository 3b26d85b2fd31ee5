/*
 * Destroys this object when it enters a trigger tagged Wall or Plats.
 */
using UnityEngine;

public class DestroyMelee : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Wall") {
			Destroy (gameObject);
		}
		if (other.tag == "Plats") {
			Destroy (gameObject);
		}
	}
}
