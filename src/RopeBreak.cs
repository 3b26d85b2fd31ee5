/*
 * Breaks a hanging chandelier when a bullet or melee collider hits this trigger: the trigger and
 * rope are destroyed, the creak sound stops and the chandelier is left to physics.
 */
using UnityEngine;

public class RopeBreak : MonoBehaviour
{
    public GameObject rope;
    public GameObject chandelier;
    public GameObject swing;
    public GameObject junk;
    public Transform junkPos;
    public AudioSource chandelierCreak;
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet" || other.tag == "MovingBullet")
        {
            Destroy(this.gameObject);
            Destroy(rope);
            chandelierCreak.Stop();
            // Turning off isKinematic lets gravity and collisions move the chandelier.
            chandelier.GetComponent<Rigidbody2D>().isKinematic = false;
            swing.GetComponent<Swing>().enabled = false;
            // With Swing disabled, the swing is set back to zero local rotation instead of staying
            // at its last angle.
            swing.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else if (other.tag == "Melee")
        {
            Destroy(this.gameObject);
            Destroy(rope);
            chandelierCreak.Stop();
            chandelier.GetComponent<Rigidbody2D>().isKinematic = false;
            swing.GetComponent<Swing>().enabled = false;
            swing.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }
}
