/*
 * Draws sceneFade over the whole screen with an alpha that starts at 1 and drops by fadeSpeed per
 * unscaled second, so the scene fades in; BeginFade(1) makes it climb back to opaque.
 */
using UnityEngine;

public class SceneFade : MonoBehaviour
{
    public Texture2D sceneFade;
    public float fadeSpeed = 1;
    private int drawDepth = -100;
    private float alpha = 1;
    private int fadeDir = -1;

    void OnGUI()
    {
        alpha += fadeDir * fadeSpeed * Time.unscaledDeltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), sceneFade);
    }

    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return fadeSpeed;
    }

    private void LoadLevel()
    {
        BeginFade(-1);
    }
}
