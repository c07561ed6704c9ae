using UnityEngine;

/// <summary>
/// Rectangular highlight sized to the target plus padding that pulses between 20 and 60 pixels.
/// </summary>
public class CutoutOverlayRect : CutoutOverlay
{

    protected override void Update()
    {
        Rect targetSizeRect = new Rect();

        HighlightPositioning(out targetSizeRect);

        // Breathing effect
        float a = 0.5f * (1.0f + Mathf.Sin(Time.time * 4.0f));

        // Add a little padding to the highlight area
        highlight.rectTransform.sizeDelta = new Vector2(targetSizeRect.width + 20 + a * 40, targetSizeRect.height + 20 + a * 40);

        // Called last so the blinders use the size just set.
        base.Update();
    }
}
