/*
 * Switches off lasers that sit inside this trigger and turns them back on when they leave. A
 * collider tagged Laser1, Laser2 or Laser3 is renamed LaserOff, hidden and moved to layer 15,
 * which Update keeps out of collisions with layer 9; on exit it returns to layer 10 with the name
 * Laser. A collider named AOE hides platform while inside and shows it again on exit.
 */
using UnityEngine;

public class ShutOffLaser : MonoBehaviour
{
    public GameObject laser1, laser2, laser3, player, platform;
    public AudioSource playerhit;

    private void Awake()
    {
        // Awake fills player and playerhit by scene object name, so both objects must exist when
        // this loads.
        player = GameObject.Find("Player Colliders");
        playerhit = GameObject.Find("Player Hit").GetComponent<AudioSource>();
    }

    void Update()
    {
        // This runs every frame, and it is a global physics setting, so it affects every object on
        // those two layers.
        Physics2D.IgnoreLayerCollision(9, 15);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Laser1")
        {
            other.name = "LaserOff";
            other.GetComponent<SpriteRenderer>().enabled = false;
            other.gameObject.layer = 15;

            // If the player's collider is touching the laser being switched off, the looping hit
            // sound is stopped and its loop flag cleared.
            if (playerhit.isPlaying && player.GetComponent<Collider2D>().IsTouching(other))
            {
                playerhit.loop = false;
                playerhit.Stop();
            }
        }
        if (other.tag == "Laser2")
        {
            other.name = "LaserOff";
            other.GetComponent<SpriteRenderer>().enabled = false;
            other.gameObject.layer = 15;

            if (playerhit.isPlaying && player.GetComponent<Collider2D>().IsTouching(other))
            {
                playerhit.loop = false;
                playerhit.Stop();
            }
        }
        if (other.tag == "Laser3")
        {
            other.name = "LaserOff";
            other.GetComponent<SpriteRenderer>().enabled = false;
            other.gameObject.layer = 15;

            if (playerhit.isPlaying && player.GetComponent<Collider2D>().IsTouching(other))
            {
                playerhit.loop = false;
                playerhit.Stop();
            }
        }
        if (other.name == "AOE")
        {
            platform.gameObject.SetActive(false);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Laser1")
        {
            other.name = "Laser";
            other.GetComponent<SpriteRenderer>().enabled = true;
            other.gameObject.layer = 10;
        }
        if (other.tag == "Laser2")
        {
            other.name = "Laser";
            other.GetComponent<SpriteRenderer>().enabled = true;
            other.gameObject.layer = 10;
        }
        if (other.tag == "Laser3")
        {
            other.name = "Laser";
            other.GetComponent<SpriteRenderer>().enabled = true;
            other.gameObject.layer = 10;
        }
        if (other.name == "AOE")
        {
            platform.gameObject.SetActive(true);
        }
    }
}
