/*
 * Appends textString to the UIMessage text one character every 0.04 seconds, beeping for each
 * non-space character, once started as a coroutine; an empty textString adds nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour {

    public Text UIMessage;
    public AudioClip beep;
    public string textString = string.Empty;

    public IEnumerator TypeText() 
    {
        foreach (char letter in textString.ToCharArray())
        {
            // Letters are appended, so any text already shown stays in front of them.
            UIMessage.GetComponent<Text>().text += letter; // message text splits
            if (!letter.Equals(' '))
            { GetComponent<AudioSource>().PlayOneShot(beep); }
            yield return new WaitForSeconds(0.04f); //seconds of typing
        }
    }

        
}
