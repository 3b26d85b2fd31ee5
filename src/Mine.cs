/*
 * Acts as a timed trap for characters standing on it. While a "Char1" or "Char2" collider stays
 * inside, the countdown canvas shows and timeLeft falls by one per second. When timeLeft reaches
 * 1, the collider's parent object is destroyed and the timer resets to startTime. Leaving the
 * trigger also hides the canvas and resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mine : MonoBehaviour {

    public float timeLeft;
    public float startTime;
    public GameObject TextObject;
    public Text timerText;

    void Start () {
        TextObject.GetComponent <Canvas> ().enabled = false;
    }

    void Update () {

        // The cast truncates. With startTime 5 the display reads 4, 3, 2 and destruction comes at
        // 1.0, about four seconds after entry.
        timerText.text = string.Empty + (int)timeLeft;

    }

    void OnTriggerStay2D (Collider2D other) {

        if (other.tag == "Char1" || other.tag == "Char2") {
            TextObject.GetComponent <Canvas> ().enabled = true;
            // The timer is shared, so two characters inside at once each subtract their frame
            // time, and the countdown runs about twice as fast.
            timeLeft = timeLeft - 1.0f * Time.deltaTime;

            if (timeLeft <= 1.0f) {

                Destroy (other.transform.parent.gameObject);
                TextObject.GetComponent <Canvas> ().enabled = false;
                timeLeft = startTime;

            }

        }

    }

    void OnTriggerExit2D (Collider2D other) {

        if (other.tag == "Char1" || other.tag == "Char2") {
            TextObject.GetComponent <Canvas> ().enabled = false;
            timeLeft = startTime;
        }

    }

}
