/*
 * Sets the Light's intensity each frame from Perlin noise sampled along time. It wanders smoothly
 * between roughly 0 and brightnessScale, at a rate set by scaleOverTime.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {

    public float brightnessScale;

    public float scaleOverTime = 1f;

    void Update() {
    
        float b = Mathf.PerlinNoise(Time.time * scaleOverTime, 0.0f);

        GetComponent<Light>().intensity = b * brightnessScale;

    }

}
