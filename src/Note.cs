/*
 * On the first left click, spawns one copy of note at the mouse position projected in front of
 * cam. It then sets noSpawn, so later clicks spawn nothing.
 */
using UnityEngine;

public class Note : MonoBehaviour {

    public GameObject note;
    GameObject newNote;
    public Camera cam;
    public bool noSpawn;

    void Update() {

        Vector3 mousePos = Input.mousePosition; 
        // ScreenToWorldPoint takes z as the distance from the camera, so the note appears 10 units
        // in front of it.
        mousePos.z = 10.0f;

        if (!noSpawn && Input.GetMouseButtonDown(0)) {

            newNote = Instantiate(note, cam.ScreenToWorldPoint(mousePos), transform.rotation) as GameObject;
            noSpawn = true;

        }


    }


}
