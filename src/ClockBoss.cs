/*
 * Runs the clock boss's state: three bells at start, a timed hurt reaction while damaged, and the
 * death animation once bellCount reaches zero, which also removes every BossLaser-tagged object
 * each frame. Win, started elsewhere as a coroutine, stops the roars, hides the clock, freezes
 * time and fades out. After 300 counted frames it destroys the objects recorded at Start and loads
 * the Start scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClockBoss : MonoBehaviour {

	public UnityEngine.Object[] level;
	public GameObject[] lasers;
	public GameObject clock;
	public int bellCount;
	public int frame;

	public AudioSource roar;
	public AudioSource finalroar;

	public Animator bossAnim;

	public float timer;
	public bool damaged;
	public bool load;

	// Use this for initialization
	void Start () {
		bellCount = 3;
		level = FindObjectsOfType (typeof(GameObject));
	}
	
	// Update is called once per frame
	void Update () {
		if (damaged == true) {

			bossAnim.SetBool ("Hurt", true);
			if (!roar.isPlaying) {
				roar.PlayOneShot (roar.clip);
			}
			timer -= 1 * Time.deltaTime;
			if (timer <= 0) {
				damaged = false;
				bossAnim.SetBool ("Hurt", false);
				timer = 2;
			}
		}

		lasers = GameObject.FindGameObjectsWithTag ("BossLaser");

		if (bellCount <= 0) {
			bossAnim.SetBool ("Death", true);
			bossAnim.SetBool ("Hurt", false);
			foreach (GameObject x in lasers) {
				Destroy (x);
			}
		}

		if (load) {
			frame += 1;
		}
	}

	public IEnumerator Win () {
		bossAnim.SetBool ("Death", false);
		if (roar.isPlaying) {
			roar.Stop ();
		}
		clock.SetActive (false);
		finalroar.enabled = true;

		yield return new WaitForSeconds (2f);

		finalroar.enabled = false;
		if (finalroar.isPlaying) {
			finalroar.Stop ();
		}

		AudioSource[] audio = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource x in audio) {
			x.volume -= 2*Time.deltaTime;
		}

		Time.timeScale = 0;
		load = true;

		GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (1);
		// Update still runs with timeScale at 0, so frame keeps counting. This waits 300 rendered
		// frames so the fade has time to play.
		yield return new WaitUntil (() => frame >= 300);
		for (var i = 0; i < level.Length; i++) {
			Destroy (level [i]);
		}
		Application.LoadLevel ("Start");
		Time.timeScale = 1;
		GameObject.Find ("SceneFade").GetComponent<SceneFade> ().BeginFade (-1);
	}
}
