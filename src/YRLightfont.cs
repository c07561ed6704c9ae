using UnityEngine;

/// <summary>
/// Pulses a renderer's emission and a light's color between black and their bright colors.
/// </summary>
public class YRLightfont : MonoBehaviour
{
    public Renderer font;
    public Light Light;
    public Color fontBright;
    public Color lightBright;

    void Update()
    {
        // PingPong over 1 gives a two-second cycle: black at 0 s, full brightness at 1 s, black
        // again at 2 s.
        Color c = Color.Lerp(Color.black, fontBright, Mathf.PingPong(Time.time, 1));
        Color c2 = Color.Lerp(Color.black, lightBright, Mathf.PingPong(Time.time, 1));

        font.material.SetColor("_EmissionColor", c);
        Light.color = c2;
    }
}
