using UnityEngine;

/// <summary>
/// Square highlight whose both sides come from the target's height, pulsing with 20 to 60 pixels of
/// padding.
/// </summary>
public class CutoutOverlayRound : CutoutOverlay
{
    protected override void Update()
    {
        
        // Breathing effect
        float a = 0.5f * (1.0f + Mathf.Sin(Time.time * 4.0f));

        Rect targetSizeRect = new Rect();

        HighlightPositioning(out targetSizeRect);

        // Add a little padding to the highlight area
        highlight.rectTransform.sizeDelta = new Vector2(targetSizeRect.height + 20 + a * 40, targetSizeRect.height + 20 + a * 40);

        // Called last so the blinders use the size just set.
        base.Update();
    }
}
