/*
 * Holds three button handlers. Menu and Credits each start a coroutine that begins a scene fade,
 * waits for the duration BeginFade returns, then loads "Start" or "Win". Quit exits the
 * application.
 */
using UnityEngine;
using System.Collections;


public class MenuAndCredits : MonoBehaviour {

    public void Menu () {
        StartCoroutine ("StartMenu");
    }

    public void Credits () {
        StartCoroutine ("StartCredits");
    }

    public void Quit () {
        Application.Quit ();
    }

    IEnumerator StartMenu () {
        // Waiting for BeginFade's returned time means the scene is loaded only once the fade has
        // run for that long.
        float fadeTime = GameObject.Find ("SceneFade").GetComponent <SceneFade> ().BeginFade (1);
        yield return new WaitForSeconds (fadeTime);
        StopCoroutine ("StartMenu");
        Application.LoadLevel ("Start");
    }

    IEnumerator StartCredits () {
        float fadeTime = GameObject.Find ("SceneFade").GetComponent <SceneFade> ().BeginFade (1);
        yield return new WaitForSeconds (fadeTime);
        StopCoroutine ("StartCredits");
        Application.LoadLevel ("Win");
    }

}
