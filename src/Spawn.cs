using UnityEngine;

/// <summary>
/// Empty component with no behaviour of its own; adding it to an object changes nothing.
/// </summary>
public class Spawn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
