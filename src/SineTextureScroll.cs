/*
 * Moves the texture offset back and forth on a sine with an 8π-second period, peaking at 3 ×
 * xSpeed and 3 × ySpeed.
 */
using UnityEngine;

public class SineTextureScroll : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    private float period;

    void Update()
    {
        period += Time.deltaTime;
        float amplitude = Mathf.Sin(period / 4);

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2( 3 * amplitude * xSpeed, 3 * amplitude * ySpeed);
    }
}
