/*
 * Each time timer runs down to zero, the particle renderer's material is swapped for one of five
 * chosen at random, and the timer restarts at 2 seconds. Random.Range with integers excludes its
 * maximum, so the index runs from 0 to 4.
 */
using UnityEngine;

public class SpiderPieces : MonoBehaviour {
	public ParticleSystem emitter;
	public Material part1;
	public Material part2;
	public Material part3;
	public Material part4;
	public Material part5;
	public float timer;
	// Use this for initialization
	void Start () {
		emitter = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update () {

		timer -= 1f * Time.deltaTime;
		if(timer <= 0f)
		{
			Material[] mats = {part1, part2, part3, part4, part5};
			var matsSelector = mats [Random.Range (0, mats.Length)];
			emitter.GetComponent<ParticleSystemRenderer> ().material = matsSelector;
			timer = 2f;
		}
	}
}
