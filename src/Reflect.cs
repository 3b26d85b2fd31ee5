/*
 * Turns this object into a shield that orbits the player on bumper input and sends lasers tagged
 * SpiderLaser or BossLaser back along its own right direction. OnTriggerEnter2D only records the
 * shield and the laser, raises reflect and counts the hit, and the next Update does the redirect
 * and clears the flag. After three hits the shield hides and stops moving while timer counts down.
 * The same slider and text show the hit count first and then the countdown, and everything resets
 * when the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reflect : MonoBehaviour
{
    public bool reflect; //use to set with ontrigger
    public bool noReflect; // use to set reflect counter use
    public bool noMove;
    public bool locked;
    
    /// <summary>
    /// Hits taken since the last reset; at 3, reflection is blocked until the countdown ends.
    /// </summary>
    public int reflectCount;

    /// <summary>
    /// Seconds left in the cooldown; it is set to 8 after each reset, so the first cooldown starts
    /// from the Inspector value.
    /// </summary>
    public float timer;

    public GameObject reflecter;
    public GameObject reflected;

    public Slider shieldReset;
    public Text shieldValue;

    public PlayerController player;
    public GameObject playerObj;

    void Start()
    {
        shieldReset = GameObject.Find("ShieldSlider").GetComponent<Slider>();
        shieldValue = GameObject.Find("ShieldValue").GetComponent<Text>();
    }

    void Update()
    {
        player = GameObject.Find("Player").GetComponent<PlayerController>();
        playerObj = GameObject.Find("Player");

        if (reflectCount < 3)
        {
            // Format 0# pads to two digits, so a count of 2 shows as 02.
            shieldValue.text = reflectCount.ToString("0#");
        }

        if (gameObject.activeInHierarchy == true)
        {
            // Stops collisions between layer 14 and layers 0, 4, 9 and 10, reapplied every frame
            // while this object is active.
            Physics2D.IgnoreLayerCollision(14, 0);
            Physics2D.IgnoreLayerCollision(14, 4);
            Physics2D.IgnoreLayerCollision(14, 9);
            Physics2D.IgnoreLayerCollision(14, 10);
        }

        if (noMove == false)
        {
            if (player.right == true)
            {
                if (Input.GetButton("BumperR"))
                {
                    // A negative angle turns clockwise about the player's position on the z axis
                    // at 145 degrees per second; BumperR wins if both bumpers are held.
                    transform.RotateAround(playerObj.transform.position, Vector3.forward, -145 * Time.deltaTime);
                }
                else if (Input.GetButton("BumperL"))
                {
                    transform.RotateAround(playerObj.transform.position, Vector3.forward, 145 * Time.deltaTime);
                }
            }
            else if (player.left == true)
            {
                if (Input.GetButton("BumperR"))
                {
                    transform.RotateAround(playerObj.transform.position, Vector3.forward, -145 * Time.deltaTime);
                }
                else if (Input.GetButton("BumperL"))
                {
                    transform.RotateAround(playerObj.transform.position, Vector3.forward, 145 * Time.deltaTime);
                }
            }
        }

        if (Input.GetButtonDown("Lock"))
        {
            if (locked == false)
            {
                // Lock toggles noMove, but during a cooldown noMove is forced on each frame and
                // the reset clears it whatever locked says.
                noMove = true;
                locked = true;
            }
            else if (locked == true)
            {
                noMove = false;
                locked = false;
            }
        }

        //start of reflect counter
        if (reflect == true)
        {
            reflected.GetComponent<Movement>().direction = reflecter.transform.right; // new direction
            reflected.transform.Rotate(0, 180, transform.rotation.z);
            reflected.name = "Reflected"; // name change
            reflect = false;
        }

        if (reflectCount >= 3)
        {
            noReflect = true;
            reflecter.GetComponent<SpriteRenderer>().enabled = false;
            noMove = true;

            timer -= 1 * Time.deltaTime;
            shieldValue.text = timer.ToString("0#");

            shieldReset.value = timer;
            // The slider's range switches from 3 while counting hits to 8 for the countdown.
            shieldReset.maxValue = 8;

            if (timer <= 0)
            {
                reflectCount = 0;
                noReflect = false;
                noMove = false;
                reflecter.GetComponent<SpriteRenderer>().enabled = true;
                timer = 8;
                shieldReset.value = 0;
            }
        }

    }
    private void OnTriggerEnter2D(Collider2D other) // Bullet enter
    {
        if (other.tag == "SpiderLaser" || other.tag == "BossLaser")
        {
            if (noReflect == false)
            {
                reflecter = this.gameObject;
                reflected = other.gameObject;

                reflect = true;
                reflectCount = reflectCount + 1;
                shieldReset.value = shieldReset.value + 1;
                shieldReset.maxValue = 3;
            }
        }
    }
}
