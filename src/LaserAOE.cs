/*
 * Each frame, looks for a collider on the player layer within AOERadius. If one is found, it shows
 * the laser line and sets spider.laserAttack. If not, it hides the line, clears the flag and
 * resets spider.laserTimer to laserReset, so the timer restarts whenever the player leaves range.
 */
using UnityEngine;

public class LaserAOE : MonoBehaviour {

	public SpiderMove spider;
    public GameObject line;
    public GameObject playerPos;
    public GameObject laserEmitterPos;
    public LayerMask player;
    public float AOERadius;
    public bool fire;
    public bool move;

    void Update () {

        // OverlapCircle returns a collider or null, and the assignment converts that to a bool.
        fire = Physics2D.OverlapCircle(transform.position, AOERadius, player);

        if (fire) {
            line.GetComponent<SpriteRenderer>().enabled = true;
			spider.laserAttack = true;
        }

        else if (!fire) {

            line.GetComponent<SpriteRenderer>().enabled = false;
			spider.laserAttack = false;
			spider.laserTimer = spider.laserReset;
        }

    }

}
