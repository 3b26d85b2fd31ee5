/*
 * Sets the lens flare's brightness each frame from Perlin noise sampled along time. It drifts
 * smoothly between roughly 0 and brightnessScale, and scaleOverTime sets how fast it changes.
 */
using UnityEngine;

public class LensLightFlicker : MonoBehaviour {

    public float brightnessScale;

    public float scaleOverTime = 1f;

    void Update() {
    
        float b = Mathf.PerlinNoise(Time.time * scaleOverTime, 0.0f);

        GetComponent<LensFlare>().brightness = b * brightnessScale;

    }

}
