/*
 * Starts the boss's Win coroutine by name, running it on the ClockBoss component.
 */
using UnityEngine;

public class ClockDisable : MonoBehaviour {

	public ClockBoss clock;

	public void Death() {
		clock.StartCoroutine("Win");
	}
}
