/*
 * Plays a timed opening cutscene and then loads the first level. The Text coroutine steps through
 * the narration and hands each line to TypeText through the shared textString field. It then sets
 * flags that Update acts on every frame: laser growth, dimming of the sun's flare, and the moving
 * of the "NoX" objects toward point. Skip can be started by the jump button once canSkip is set,
 * or when a reverse laser arrives at point. It stops the narration, fades the music and scene, and
 * loads "level1". Coroutines are started and stopped by string name, so StopCoroutine by name only
 * affects coroutines started that way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Introduction : MonoBehaviour {

    /// <summary>
    /// Only its AudioSource and its beep clip are used, to sound each typed letter in TypeText.
    /// </summary>
    public Start start;

    public float period;

    public GameObject sun;

    public GameObject moon;

    /// <summary>
    /// Text overwrites this before each TypeText start. TypeText fixes its character array when it
    /// begins, but it picks each letter's delay from the current value.
    /// </summary>
    public string textString = string.Empty;

    /// <summary>
    /// Update writes the skip prompt here. The narration writes instead through
    /// GetComponent&lt;Text&gt;() on this object.
    /// </summary>
    public Text text;

    public bool flare;

    public bool skip;

    public bool scale;

    public bool reverseScale;

    public bool canSkip;

    public bool fadeMusic;

    /// <summary>
    /// Filled once in Start, so objects tagged "Laser" after that are not grown.
    /// </summary>
    public GameObject[] laser;

    public GameObject[] reverseLaser;

    public GameObject r1;

    public GameObject r2;

    public Transform point;

    public AudioSource music;

    void Start () {

        StartCoroutine ("Text");

        laser = GameObject.FindGameObjectsWithTag ("Laser");
        
    }

    void Update () {
        
        // FindGameObjectsWithTag returns only active objects, so querying every frame picks up
        // "NoX" objects once they are activated.
        reverseLaser = GameObject.FindGameObjectsWithTag ("NoX");

        if (canSkip) {

            // Alpha rises by 0.5 per second while canSkip holds, for example from 0 to 1 in two
            // seconds.
            Color l = text.color;
            l.a += 0.5f * Time.deltaTime;
            text.color = l;

            text.text = "Press Space or A to Skip";

            if(Input.GetButtonDown("Jump")) {
                StartCoroutine ("Skip");
            }

        }

        if (scale) {

            foreach (GameObject l in laser) {

                l.transform.localScale += new Vector3 (10.0f * Time.deltaTime, 0, 0);

                // Width grows by 10 units per second. Past 47.6 the sprite loses 2 alpha per
                // second, about half a second from full. The flare step is switched on every frame
                // that a laser is past the threshold.
                if (l.transform.localScale.x >= 47.6f) {

                    Color c = l.GetComponent <SpriteRenderer> ().color;
                    c.a -= 2.0f * Time.deltaTime;
                    l.GetComponent <SpriteRenderer> ().color = c;

                    // The first laser to reach zero alpha clears scale, which stops growth and
                    // fading for all of them.
                    if (c.a <= 0) {
                        scale = false;
                    }

                    flare = true;

                }

            }

        }

        if (flare) {
            // Brightness falls by 20 per second, so a brightness of 10 is gone in half a second.
            // Meanwhile the moon shrinks by 0.575 on each axis per second.
            sun.GetComponent <LensFlare> ().brightness -= 20.0f * Time.deltaTime; 
            moon.transform.localScale -= new Vector3 (0.575f * Time.deltaTime, 0.575f * Time.deltaTime, 0.575f * Time.deltaTime); 
        }

        // This is checked every frame whether or not flare is set, and it is the only place that
        // turns flare off.
        if (sun.GetComponent <LensFlare> ().brightness <= 0) {
            flare = false; 
        }

        if (reverseScale) {

            foreach (GameObject l in reverseLaser) {

                // MoveTowards at 2 units per second lands exactly on point.position, so the
                // equality test can succeed. Skip is then started on every frame a laser sits
                // there.
                l.transform.position = Vector3.MoveTowards (l.transform.position, point.position, 2.0f * Time.deltaTime);

                if (l.transform.position == point.position) {
                    StartCoroutine ("Skip");
                }

            }

        }

        if (fadeMusic) {
            // Volume drops by 5 per second, so a volume of 1 reaches 0 in 0.2 seconds.
            music.volume -= 5.0f * Time.deltaTime;
        }

    }

    IEnumerator Text () {

        // Disabling Orbit stops vertical input from rotating the moon, and stops its
        // layer-collision calls, during the cutscene.
        moon.GetComponent <Orbit> ().enabled = false; 

        // Each wait is how long a line stays on screen before the label is cleared. TypeText types
        // in parallel during that wait.
        yield return new WaitForSeconds (3.0f);

        canSkip = true;
        textString = "Magic";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (5.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Why does something so dangerous have to freely exist in the world?";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (7.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Why must...";
        StartCoroutine ("TypeText");

        // The three lines "Why must...", "you two " and "hurt so many people?" are not cleared
        // between them. TypeText appends each to the same label, so they read as one sentence.
        yield return new WaitForSeconds (1.0f);
        textString = "you two ";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (1.0f);
        textString = "hurt so many people?";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (4.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Why must you give that power to everyone?";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (6.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Even those who can and will bring about the destruction of all things?";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (10.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "...";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (3.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "No more";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (2.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "This will end now";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (4.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "I won't let your ignorance destroy this world";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (6.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Only I can stop you";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (4.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Only I can control it";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (4.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Only I can save everyone";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (4.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "We can finally be at peace";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (5.0f);
        GetComponent<Text> ().text = string.Empty;

        textString = "Magic won't be able to hurt anyone ever again";
        StartCoroutine ("TypeText");

        yield return new WaitForSeconds (6.0f);
        GetComponent<Text> ().text = string.Empty;

        // This hands the laser growth to Update. The flare dimming follows from it there.
        scale = true;

        yield return new WaitForSeconds (10.0f);

        // BeginFade is called with 1 here and with -1 five seconds later, and r1 and r2 are
        // activated between the two calls.
        GameObject.Find ("SceneFade").GetComponent <SceneFade> ().BeginFade (1);

        yield return new WaitForSeconds (5.0f);

        GameObject.Find ("SceneFade").GetComponent <SceneFade> ().BeginFade (-1);

        r1.SetActive (true);
        r2.SetActive (true);

        yield return new WaitForSeconds (3.0f);

        // From here Update moves the "NoX" objects, and it starts Skip once one of them reaches
        // point.
        reverseScale = true;

    }

    IEnumerator Skip () {

        // The music fade runs in Update during the one-second wait below.
        fadeMusic = true;

        // Stops the narration timeline and its typing, both started by name.
        StopCoroutine ("Text");
        StopCoroutine ("TypeText");

        // The label is cleared so half-typed text is not left while the scene fades.
        GetComponent <Text> ().text = string.Empty;

        GameObject.Find ("SceneFade").GetComponent <SceneFade> ().BeginFade (1);

        yield return new WaitForSeconds (1.0f);

        StopCoroutine ("Skip");

        // The level is loaded one second after BeginFade(1).
        Application.LoadLevel ("level1");

    }

    IEnumerator TypeText () {

        // Each non-space letter is appended and sounds one beep, so spaces type silently.
        foreach(char letter in textString.ToCharArray()) {

            GetComponent <Text>().text += letter;

            if(!letter.Equals(' '))
            {
                start.GetComponent <AudioSource> ().PlayOneShot(start.beep);
            }

            // "..." types at 0.5 seconds a dot, 1.5 seconds in all. "you two " types at 0.1
            // seconds a character. Any other line types at 0.06 seconds a character, so "Magic"
            // takes 0.3 seconds.
            if (textString == "...") {
                yield return new WaitForSeconds (0.5f);
            }

            else if (textString == "you two ") {
                yield return new WaitForSeconds (0.1f);
            }

            else if (textString != "..." && textString != "you two ") {
                yield return new WaitForSeconds (0.06f);
            }

        }
        
    }

}
