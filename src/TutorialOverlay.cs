using UnityEngine;

/// <summary>
/// The tutorial's two cutout overlays, a round and a rectangular one, which dim the screen
/// around what the player should touch next.
/// </summary>
public class TutorialOverlay : MonoBehaviour
{
    public CutoutOverlayRound cutoutOverlayCircle;
    public CutoutOverlayRect cutoutOverlayRect;
}
