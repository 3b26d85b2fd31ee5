using UnityEngine;

/// <summary>
/// No behaviour; presumably a marker component.
/// </summary>
public class DoorAOE : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
