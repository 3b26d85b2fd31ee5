/*
 * Moves the object's x and y scale and its local y position together between 3 and 7, following a
 * sine of elapsed seconds with a 2π-second period.
 */
using UnityEngine;

public class Scale : MonoBehaviour
{
    public float period;

    void Update()
    {
        period += Time.deltaTime;
        float amplitude = Mathf.Sin(period);

        transform.localScale = new Vector3((2 * amplitude) + 5, (2 * amplitude) + 5, transform.localScale.z);
        transform.localPosition = new Vector3(transform.localPosition.x, 2 * amplitude + 5, transform.localPosition.z);
    }
}
