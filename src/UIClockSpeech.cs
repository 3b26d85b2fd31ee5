using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Plays a scripted scene in which the player is frozen and Linia's lines are typed out one letter
/// at a time in a speech box. Linia then turns, speaks and walks off, and control is given back.
/// Awake finds the player so that Start can freeze it. Entering a trigger tagged UIMessage starts a
/// long coroutine of timed waits that drives the dialogue. Each line is typed by the TypeText
/// coroutine from textString. Setting liniaMove makes Update walk Linia to the right.
/// </summary>
public class UIClockSpeech : MonoBehaviour {

    public GameObject UIMessage;
    public GameObject uibox;
    public AudioSource beep;
    public GameObject exclaim;
    public GameObject Linia;
    public GameObject player;
    public bool liniaMove;
    public Text text;
    /// <summary>
    /// TypeText reads this each time it starts, so it must be set before StartCoroutine is called.
    /// </summary>
    private string textString = string.Empty;

    /// <summary>
    /// The player is found in Awake so it is set before Start uses it.
    /// </summary>
    void Awake() {
        player = GameObject.Find("Player");
    }

    void Start() {
        //grab game objects
        uibox = GameObject.Find("UIBox");
        exclaim = GameObject.Find("Exclaim");
        Linia = GameObject.Find("Linia");
        UIMessage = GameObject.Find("UISpeechText");

        // The animator is stopped and reset, physics stops acting on the body, and move, speed and
        // jump are zeroed. The trigger coroutine puts these back at the end.
        player.GetComponent<PlayerController>().animate.Stop();
        player.GetComponent<PlayerController>().animate.Rebind();
        player.GetComponent<PlayerController>().animate.SetBool("Reset", true);
        player.GetComponent<Rigidbody2D>().isKinematic = true;
        player.GetComponent<PlayerController>().move = 0;
        player.GetComponent<PlayerController>().maxSpeed = 0;
        player.GetComponent<PlayerController>().jumpForce = 0;
        player.GetComponent<PlayerController>().animate.speed = 0;

		player.GetComponent<PlayerController> ().tutMessage = true;
    }

    void Update() {

        if (liniaMove) {

            // Linia walks right at 2.5 units per second. Over the 8-second wait at the end of the
            // scene that is about 20 units.
            Linia.transform.Translate(new Vector3(2.5f, 0, 0) * Time.deltaTime);
            Linia.GetComponent<Animator>().SetBool("Idle", false);
            Linia.GetComponent<Animator>().SetBool("Mad", false);
            Linia.GetComponent<Animator>().SetBool("Move", true);
            // This is called every frame while liniaMove is true, so collisions between layers 4
            // and 13 stay ignored.
            Physics2D.IgnoreLayerCollision(4, 13);
        }
    }

    IEnumerator OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "UIMessage") {

            // The collider is switched off at once, so the scene cannot start again while it
            // plays. It is switched back on at the very end.
            other.gameObject.GetComponent<EdgeCollider2D>().enabled = false;
            yield return new WaitForSeconds(1);

            uibox.GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(1);

            textString = "Ok...They shouldn't have been able to find the hidden entrance...not to mention all my creations in the way if they did...";
            // The string form of StartCoroutine is used so StopCoroutine("TypeText") can stop it
            // later.
            StartCoroutine("TypeText");
            // Each wait must outlast the typing, which is 0.06 s per character. This line has
            // about 120 characters, so it types in about 7 s, inside the 10 s wait.
            yield return new WaitForSeconds(10);
            UIMessage.GetComponent<Text>().text = "";

           

            uibox.GetComponent<Image>().enabled = false;
            yield return new WaitForSeconds(3);

            uibox.GetComponent<Image>().enabled = true;

            textString = "Oh no...The ceiling was slotted for repairs...!";
            StartCoroutine("TypeText");

            yield return new WaitForSeconds(6);
            UIMessage.GetComponent<Text>().text = "";

            uibox.GetComponent<Image>().enabled = false;
            

            // A negative x scale flips Linia to face the other way, and the exclaim sprite shows
            // for one second.
            Linia.transform.localScale = new Vector3(-0.75f, 0.75f, -1);
            exclaim.GetComponent<SpriteRenderer>().enabled = true;

            yield return new WaitForSeconds(1);

            Linia.GetComponent<Animator>().SetBool("Idle", false);
            Linia.GetComponent<Animator>().SetBool("Mad", true);

            exclaim.GetComponent<SpriteRenderer>().enabled = false;

            uibox.GetComponent<Image>().enabled = true;


            textString = "...Why are you still doing this? Don't you see the good my brother and I want to accomplish?";
            StartCoroutine("TypeText");
            yield return new WaitForSeconds(8);
            UIMessage.GetComponent<Text>().text = "";
           
            // Each following line starts from text cleared just before, so TypeText builds it from
            // an empty string.
            UIMessage.GetComponent<Text>().fontSize = 45;

            textString = "He knows how dangerous magic can be in the wrong hands! That's why I'm helping him! He knows how it can be used for good!";
            StartCoroutine("TypeText");
            yield return new WaitForSeconds(12);
            UIMessage.GetComponent<Text>().text = "";

            UIMessage.GetComponent<Text>().fontSize = 45;

            textString = "You two are not even truly alive! Just essence within a hollow shell. Why do you care if you must give us your power for the sake of others?!";
            StartCoroutine("TypeText");
            yield return new WaitForSeconds(14);
            UIMessage.GetComponent<Text>().text = "";

            UIMessage.GetComponent<Text>().fontSize = 45;

            textString = "With the final essence collected from you two, we will finally be able to make the world a better place...For the good of all...";
            StartCoroutine("TypeText");
            yield return new WaitForSeconds(12);

            // The last line is shown in a larger font.
            UIMessage.GetComponent<Text>().fontSize = 75;
            UIMessage.GetComponent<Text>().text = "";

            // Example: "You must be destroyed!" has 22 characters, 3 of them spaces. It types in
            // 22 × 0.06 = 1.32 s with 19 beeps, well inside the 4 s wait.
            textString = "You must be destroyed!";
            StartCoroutine("TypeText");
            yield return new WaitForSeconds(4);
            // Stopping by name ends every TypeText coroutine started with the string form. The
            // Text is then disabled, so nothing more shows in the box.
            StopCoroutine("TypeText");
            UIMessage.GetComponent<Text>().enabled = false;

            textString = string.Empty;
            UIMessage.GetComponent<Text>().text = "";
            uibox.GetComponent<Image>().enabled = false;

            // Linia is turned back to positive scale before walking right.
            Linia.transform.localScale = new Vector3(0.75f, 0.75f, -1);
            yield return new WaitForSeconds(0.5f);
            liniaMove = true;

            yield return new WaitForSeconds(8);

            // The values set here undo the freeze from Start: maxSpeed 2.5, move 1 and jumpForce
            // 250.
            player.GetComponent<PlayerController>().animate.SetBool("Reset", false);
            player.GetComponent<PlayerController>().animate.Rebind();
            player.GetComponent<PlayerController>().animate.speed = 1;
            player.GetComponent<PlayerController>().maxSpeed = 2.5f;
            player.GetComponent<PlayerController>().move = 1;
            player.GetComponent<PlayerController>().jumpForce = 250;
            player.GetComponent<Rigidbody2D>().isKinematic = false;
			player.GetComponent<PlayerController> ().tutMessage = false;

            other.gameObject.GetComponent<EdgeCollider2D>().enabled = true;
            // Deactivating this object stops its Update, so Linia stops walking even though
            // liniaMove stays true. The coroutine's remaining steps do not run after this.
            gameObject.SetActive(false);
            StopCoroutine("TypeText");
        }
    }

    /// <summary>
    /// Appends textString to the UI text one character at a time, every 0.06 s. For each character
    /// that is not a space, it plays beep's clip through this object's own AudioSource.
    /// </summary>
    IEnumerator TypeText() {

        foreach (char letter in textString.ToCharArray()) {

            UIMessage.GetComponent<Text>().text += letter;

            if (!letter.Equals(' ')) {
                GetComponent<AudioSource>().PlayOneShot(beep.clip);
            }
            yield return new WaitForSeconds(.06f);
        }
    }
}
