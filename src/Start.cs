/*
 * Runs the title screen. Before the intro, the prompt's alpha follows a sine wave, so the prompt
 * blinks. Starting launches Intro once, and Intro sets startIntro after 2 seconds. After that,
 * Update fades the title, prompt and logo and then shows the intro text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Start : MonoBehaviour {

	private float period;
	public float alpha;
	public float strobeAmount;
	public bool startIntro;
	public bool stop;
	public bool start;
	public bool camMove;
	public GameObject logo;
	public Text titleText;
	public GameObject introTextObj;
	public GameObject credits;
	public GameObject quit;
	public Camera cam;
	public AudioClip beep;

	// Use this for initialization
	void Awake () {

		beep = GetComponent<AudioSource> ().clip;
	}
	
	// Update is called once per frame
	void Update () {
		if(startIntro)
		{
			Color titleColor = titleText.GetComponent<Text>().color;
			titleColor.a -= 1f * Time.deltaTime;
			titleText.GetComponent<Text>().color = titleColor;

			// GetComponentInChildren returns the first Text on this object or its children, and
			// that is the prompt faded here.
			Color promptColor = GetComponentInChildren<Text>().color;
			promptColor.a -= 2f * Time.deltaTime;
			GetComponentInChildren<Text>().color = promptColor;

			Color logoColor = logo.GetComponent<SpriteRenderer>().color;
			logoColor.a -= 0.25f * Time.deltaTime;
			logo.GetComponent<SpriteRenderer>().color = logoColor;

			// From full opacity, the title reaches zero after about one second, and then the intro
			// text replaces the credits and quit objects.
			if(titleText.GetComponent<Text>().color.a <= 0f)
			{
				introTextObj.SetActive(true);
				credits.SetActive(false);
				quit.SetActive(false);
			}
		}
	
		if(!startIntro)
		{
			period += Time.deltaTime;
			float sinus = Mathf.Sin(period * strobeAmount);
			Color sinusAlpha = GetComponentInChildren<Text>().color;
			// Alpha is set straight from the sine, so the prompt shows during the positive half of
			// each cycle; strobeAmount sets the speed in radians per second.
			sinusAlpha.a = sinus;
			GetComponentInChildren<Text>().color = sinusAlpha;
		}
	}

	IEnumerator Intro()
	{
		yield return new WaitForSeconds(2f);
		startIntro = true;
		StopCoroutine("Intro");
	}

	public void Starting()
	{
		// The start flag makes repeated calls launch Intro only once.
		if(!start)
		{
			StartCoroutine("Intro");
			start = true;
		}
	}

	IEnumerator Move()
	{
		yield return new WaitForSeconds(2f);
		while(!camMove)
		{
		// Moves the camera down at half a unit per second, a step each frame, until y = -3.84.
		cam.transform.Translate (Vector3.down/2 * Time.deltaTime, Space.World);
		// Reaching the target stops the loop, so the coroutine ends after this frame.
		if(cam.transform.position.y <= -3.84f)
		{
			camMove = true;
		}
		yield return null;
		}
	}

}
