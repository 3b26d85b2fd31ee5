using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows three control hints one after another once a "UIMessage" trigger is entered, then can hide
/// them all at once via shutOff.
/// </summary>
public class UIMessageShootingSwitching : MonoBehaviour
{
    public bool Jump;
    public bool Attack;
    public bool Switch;
    public bool shutOff;


    public Image jump;
    public Image attack;
    public Image switching; 





    // Update is called once per frame
    void Update()
    {
        //fade in UI elements
            if (Jump == true)
        {
            // Alpha rises by 2 per second, so a hint goes from fully transparent to opaque in
            // about half a second; Color clamps nothing here, so alpha keeps growing past 1 while
            // the flag stays set.
            jump.color = new Color(jump.color.r, jump.color.g, jump.color.b, jump.color.a + 2 * Time.deltaTime);
            // The child Text is faded at the same rate so the label and its background appear
            // together.
            jump.GetComponentInChildren<Text>().color = new Color(jump.GetComponentInChildren<Text>().color.r, jump.GetComponentInChildren<Text>().color.g, jump.GetComponentInChildren<Text>().color.b, jump.GetComponentInChildren<Text>().color.a + 2 * Time.deltaTime);
        }
        if (Attack == true)
        {
            attack.color = new Color(attack.color.r, attack.color.g, attack.color.b, attack.color.a + 2 * Time.deltaTime);
            attack.GetComponentInChildren<Text>().color = new Color(attack.GetComponentInChildren<Text>().color.r, attack.GetComponentInChildren<Text>().color.g, attack.GetComponentInChildren<Text>().color.b, attack.GetComponentInChildren<Text>().color.a + 2 * Time.deltaTime);
        }
        if (Switch == true)
        {
            switching.color = new Color(switching.color.r, switching.color.g, switching.color.b, switching.color.a + 2 * Time.deltaTime);
            switching.GetComponentInChildren<Text>().color = new Color(switching.GetComponentInChildren<Text>().color.r, switching.GetComponentInChildren<Text>().color.g, switching.GetComponentInChildren<Text>().color.b, switching.GetComponentInChildren<Text>().color.a + 2 * Time.deltaTime);
        }
        //if true, shut off all UI elements
        if (shutOff == true)
        {
            // Disabling the components rather than the objects keeps the hints hidden even while
            // their fade flags stay true. The labels are looked up among inactive children too,
            // because each hint's object is switched off once it has run.
            switching.enabled = false;
            switching.GetComponentInChildren<Text>(true).enabled = false;
            attack.enabled = false;
            attack.GetComponentInChildren<Text>(true).enabled = false;
            jump.enabled = false;
            jump.GetComponentInChildren<Text>(true).enabled = false;
        }
    }

    //set off the coroutine below!
    IEnumerator OnTriggerEnter2D (Collider2D other)
    {
    if (other.gameObject.tag == "UIMessage")
        {
            // Turning off this object's own trigger stops a second entry from restarting the hint
            // sequence.
            GetComponent<BoxCollider2D>().enabled = false; //disable next UI message collider to prevent this scenes elements from playing again
            yield return new WaitForSeconds(1);
            Jump = true;
            yield return new WaitForSeconds(5);
            // Each hint gets five seconds, then its object is deactivated before the next one
            // starts fading in.
            jump.gameObject.SetActive(false);
            Jump = false;
            Attack = true;
            yield return new WaitForSeconds(5);
            attack.gameObject.SetActive(false);
            Attack = false;
            Switch = true;
            yield return new WaitForSeconds(5);
            switching.gameObject.SetActive(false);
            Switch = false;
        }
    }
}
