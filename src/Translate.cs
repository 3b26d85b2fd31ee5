using UnityEngine;

/// <summary>
/// Moves this object down at 1 unit per second until it touches a "Stop" trigger, then starts the
/// ropes and the elevator.
/// </summary>
public class Translate : MonoBehaviour {

    public GameObject elevator; //grab elevator game object
    public GameObject[] ropes;  //grab ropes in scene

	// Use this for initialization
	void Start () {
        //grab the elevator game object
        elevator = GameObject.FindGameObjectWithTag("Elevator");
	}
	
	// Update is called once per frame
	void Update () {
        //grab all the ropes in the scene
        elevator = GameObject.FindGameObjectWithTag("Elevator");
        ropes = GameObject.FindGameObjectsWithTag("Rope");
        //move the ropes downwards until they hit the stop trigger
        transform.Translate(0, -1 * Time.deltaTime, 0);
	}

    void OnTriggerEnter2D(Collider2D other) {
        //if object hits the stop trigger, the elevator can start moving staring with the ropes
        if (other.tag == "Stop") {
            foreach (GameObject gb in ropes) {
                gb.GetComponent<SineTextureScroll>().enabled = true;
            }
            elevator.GetComponent<MovingPlatform>().start = true;
            enabled = false;
        }
    }
}
