using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the animator between two character states with the S key; exactly one of the two flags
/// is expected to be true.
/// </summary>
public class test : MonoBehaviour {

	public bool character1, character2;
	public Animator animate;
	// Use this for initialization
	void Start () {
		animate.SetBool ("Character1", character1);
		animate.SetBool ("Character2", character2);
		// Start always leaves Character1 on and Character2 off, whatever the inspector flags were.
		animate.SetBool ("Character1", true);
		character1 = true;
		animate.SetBool ("Character2", false);
		character2 = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (character2 && Input.GetKeyDown (KeyCode.S)) {
			animate.SetBool ("Character1", true);
			animate.SetBool ("Character2", false);
			character1 = true;
			character2 = false;
		} 
		else if (character1 && Input.GetKeyDown (KeyCode.S)) {
			animate.SetBool ("Character1", false);
			animate.SetBool ("Character2", true);
			character2 = true;
			character1 = false;
		}
	}
}
