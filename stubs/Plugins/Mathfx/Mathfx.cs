// Stand-in for Mathfx, the public-domain interpolation helper of the Unify community wiki: eased
// interpolations from start to end as value goes from 0 to 1.
using System;
using UnityEngine;

public static class Mathfx
{
    // Straight interpolation, not clamped.
    public static float Lerp(float start, float end, float value)
    {
        return (1f - value) * start + value * end;
    }

    // Eases out: fast at the start, slow at the end.
    public static float Sinerp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, (float)Math.Sin(value * Math.PI * 0.5));
    }

    // Eases in: slow at the start, fast at the end.
    public static float Coserp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, 1f - (float)Math.Cos(value * Math.PI * 0.5));
    }

    // Boing: overshoots the end and settles back on it.
    public static float Berp(float start, float end, float value)
    {
        value = Mathf.Clamp01(value);
        value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + 1.2f * (1f - value));
        return start + (end - start) * value;
    }
}
