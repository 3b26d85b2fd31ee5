/*
 * When a collider tagged Char1 or Char2 enters, xfollow is activated. After four seconds,
 * spawnedobj is created at spawnpoint with this object's rotation and this trigger object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnObj : MonoBehaviour
{
    public GameObject spawnedobj, xfollow;
    public Transform spawnpoint;
    public bool spawned;

    /// <summary>
    /// Unity runs this as a coroutine, and destroying this object stops any other entry's coroutine
    /// still waiting on it.
    /// </summary>
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        spawned = false;
        if (other.tag == "Char1")
        {
            xfollow.SetActive(true);
            yield return new WaitForSeconds(4);
            if (!spawned)
            {
                Instantiate(spawnedobj, spawnpoint.position, transform.rotation);
                spawned = true;
            }
            if (spawned)
            {
                Destroy(this.gameObject);
            }
        }
        if (other.tag == "Char2")
        {
            xfollow.SetActive(true);
            yield return new WaitForSeconds(4);
            if (!spawned)
            {
                Instantiate(spawnedobj, spawnpoint.position, transform.rotation);
                spawned = true;
            }
            if (spawned)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
