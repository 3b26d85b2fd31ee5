using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a scripted scene: freezes the player, types Linia's lines with beeps, then lets her walk
/// off and hands control back.
/// </summary>
public class UISpeech : MonoBehaviour {

    public GameObject UIMessage;
    public GameObject uibox;
    public AudioSource beep;
    public GameObject exclaim;
    public GameObject Linia;
    public GameObject player;

    public bool one;
    public bool two;
    public bool three;
    public bool liniaMove;

    private string textString = string.Empty; //empty string

    void Start()
    {
        // Fields are looked up by name at start, so scene objects must keep exactly these names or
        // these calls return null.
        uibox = GameObject.Find("UIBox");
        exclaim = GameObject.Find("Exclaim");
        Linia = GameObject.Find("Linia");
        player = GameObject.Find("Player");

        UIMessage = GameObject.Find("UISpeechText");
    }
	
	// Update is called once per frame
	void Update () {
        
	    if (liniaMove == true)
        {
            // Walks Linia right at 1.5 units per second every frame for as long as liniaMove stays
            // true.
            Linia.transform.Translate(new Vector3(1.5f, 0, 0) * Time.deltaTime);
            Linia.GetComponent<Animator>().SetBool("Idle", false);
            Linia.GetComponent<Animator>().SetBool("Mad", false);
            Linia.GetComponent<Animator>().SetBool("Move", true);
        }
	}

    //set of coroutine on call from the player!
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "UIMessage")
        {
            player.GetComponent<PlayerController>().tutMessage = true; //tut msg is true in order for all player movement to stop temporerily along with code and animation below

            player.GetComponent<PlayerController>().animate.SetBool("Reset", true); //reset player animation

            // One short wait lets the "Reset" animation state apply before the animator is stopped
            // and frozen.
            yield return new WaitForSeconds(0.01f);
            player.GetComponent<Rigidbody2D>().isKinematic = true; 
            player.GetComponent<PlayerController>().animate.Stop(); //stop all animation
            player.GetComponent<PlayerController>().move = 0; //ALL player movement methods set to 0
            player.GetComponent<PlayerController>().maxSpeed = 0;
            player.GetComponent<PlayerController>().jumpForce = 0;

            player.GetComponent<PlayerController>().animate.speed = 0; 
            player.GetComponent<PlayerController>().tutMessage = true;

            // Disabling the entering object's edge collider keeps the scene from triggering
            // repeatedly while it plays.
            other.gameObject.GetComponent<EdgeCollider2D>().enabled = false; //disable collider to avoid machine gunning scene


            yield return new WaitForSeconds(1);
            uibox.GetComponent<Image>().enabled = true; //enable message box 
            yield return new WaitForSeconds(1);
            // The one/two/three flags choose which line TypeText writes, so each must be set
            // before its StartCoroutine call.
            one = true; 
            StartCoroutine("TypeText");
            // The first line has 47 characters at 0.06 s each, about 2.8 s, so 4.5 s lets it
            // finish before the box is cleared.
            yield return new WaitForSeconds(4.5f);
            //initilised message type
            one = false;
            two = true;
            UIMessage.GetComponent<Text>().text = string.Empty;
            uibox.GetComponent<Image>().enabled = false;
            yield return new WaitForSeconds(1);
            // A negative x scale flips Linia to face the other way; it is set back to positive
            // before she walks off.
            Linia.transform.localScale = new Vector3(-0.75f, 0.75f, -1);
            exclaim.GetComponent<SpriteRenderer>().enabled = true; 
            yield return new WaitForSeconds(1);
            Linia.GetComponent<Animator>().SetBool("Idle", false);
            Linia.GetComponent<Animator>().SetBool("Mad", true);
            exclaim.GetComponent<SpriteRenderer>().enabled = false;
            uibox.GetComponent<Image>().enabled = true;
            StartCoroutine("TypeText");
            // The second line runs about 200 characters, roughly 12 s of typing, within this 20 s
            // wait.
            yield return new WaitForSeconds(20);
            /// new message type
            two = false;
            three = true;
            UIMessage.GetComponent<Text>().text = string.Empty;

            StartCoroutine("TypeText");

            yield return new WaitForSeconds(2);

            UIMessage.GetComponent<Text>().text = string.Empty;
            uibox.GetComponent<Image>().enabled = false;

            Linia.transform.localScale = new Vector3(0.75f, 0.75f, -1);

            yield return new WaitForSeconds(0.5f); 
            liniaMove = true;
            if (liniaMove == true)
            {
                player.GetComponent<PlayerController>().linaHall = true; //linaHall plays music, set to true when Linia Starts moving.
            }

            yield return new WaitForSeconds(2);

            //below are the player movement attributes reinitialised back to what they originally were since coroutine was initialised
            player.GetComponent<PlayerController>().animate.SetBool("Reset", false);
            player.GetComponent<PlayerController>().animate.Rebind(); //rebinds animator just incase
            player.GetComponent<PlayerController>().animate.speed = 1;
            // These restore fixed values rather than saved ones, so changing the player's defaults
            // means changing them here too.
            player.GetComponent<PlayerController>().maxSpeed = 2.5f;
            player.GetComponent<PlayerController>().move = 1;
            player.GetComponent<PlayerController>().jumpForce = 250;
            player.GetComponent<Rigidbody2D>().isKinematic = false;
            player.GetComponent<PlayerController>().tutMessage = false; 


            other.gameObject.GetComponent<EdgeCollider2D>().enabled = true; // collider is re-enabled after coroutine finishes, if player has just died, nothing will happen and the box collider trigger will simply be enabled.


            // Deactivating this object also halts its running coroutines, so the call after it
            // does no further work.
            gameObject.SetActive(false); //deactivate message and UI text since this is a placeholder and the following methods above are stacked Text!...
            StopCoroutine("TypeText");
        }
    }

    //anothe rcoroutine that is only on call when execute as above coroutine occurs, 
    IEnumerator TypeText() //Text displays slowly....
    {
        if (one == true)
        {
            textString = "Damn it...The ledges! I forgot to disable them!"; //initilised message type, double if's used for positioning since i ran into troubles before
        }
        if (two == true)
        {
            // Font size and colour set here carry over to later lines because nothing resets them.
            UIMessage.GetComponent<Text>().fontSize = 35; //different font sizes
            textString = "Why didn't your magic get drained fully as we originally planned?! Or by the orb?! Grr...Please don't try to stop this! My brother was right in what he said! The world would be better off without you!";
        }
        if (three == true)
        {
            UIMessage.GetComponent<Text>().fontSize = 75;
            UIMessage.GetComponent<Text>().color = Color.red;
            textString = "STAY AWAY !";
        }

        foreach (char letter in textString.ToCharArray())
        {
            UIMessage.GetComponent<Text>().text += letter; // message text splits
            // Spaces are typed without a beep.
            if (!letter.Equals(' '))
            { 
                GetComponent<AudioSource>().PlayOneShot(beep.clip); 
            }
            yield return new WaitForSeconds(0.06f); //seconds of typing
        }
    }
}
