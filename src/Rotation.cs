/*
 * Spins the object each frame by the three angles, taken as degrees per second about x, y and z.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float rotateAngleX;
    public float rotateAngleY;
    public float rotateAngleZ;

    void Update()
    {
        transform.Rotate(rotateAngleX * Time.deltaTime, rotateAngleY * Time.deltaTime, rotateAngleZ * Time.deltaTime);
    }
}
