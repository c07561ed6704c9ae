/*
 * During editorPlay or playPlay, unless the first-person player camera is active, each frame casts
 * from the current player's body center to the active camera and flags the animation of every
 * blocking asset as needing transparency. Two lists hold this frame's hits and the previous
 * call's; the visibility update unflags assets that are no longer hit and flags current ones. In
 * any other state, every tracked asset is unflagged once and both lists are emptied.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

public class Occluders : MonoBehaviour
{
    /// <summary>
    /// Can hold duplicates when several colliders of one asset are hit; the dictionary in
    /// UpdateVisibilityOfOccluders merges them.
    /// </summary>
    private readonly IList<X_Asset_Animation> occludersToHideCurrentCall = new List<X_Asset_Animation>();
    private readonly IList<X_Asset_Animation> occludersToHidePreviousCall = new List<X_Asset_Animation>();

    [UsedImplicitly]
    private void Update()
    {
        // If Game.game is null the comparisons are false, so control falls through to the clean-up
        // below.
        if (Game.game?.gui.guiSubState == GuiSubState.editorPlay ||
            Game.game?.gui.guiSubState == GuiSubState.playPlay)
            if (!Game.game.controls.cameras.playerCameraFirstperson.isActiveAndEnabled)
            {
                ManageOccluders();
                return;
            }
        // Returns early once both lists are empty, so the clean-up runs only once after leaving
        // play.
        if (!occludersToHideCurrentCall.Any() && !occludersToHidePreviousCall.Any())
            return;
        foreach (var occluder in occludersToHideCurrentCall.Union(occludersToHidePreviousCall)) ShowOccluder(occluder);
        occludersToHideCurrentCall.Clear();
        occludersToHidePreviousCall.Clear();
    }

    private void DetectOccluders()
    {
        // Either position being null ends detection with nothing added for this frame.
        var camera = Game.game?.controls?.cameras?.activeCamera?.transform.position;
        var mePosition = Game.game?.assets?.currentPlayerAsset?.anatomy.bodyCenter.position;

        if (camera == null || mePosition == null)
            return;

        var camPos = camera.Value;
        var mePos = mePosition.Value;
        var dir = camPos - mePos;

        Debug.DrawRay(mePos, dir, Color.red);

        // The ray length is the distance to the camera, so only objects between the player and the
        // camera are hit; the hit order is not relied on.
        var hits = Physics.RaycastAll(mePos, dir, dir.magnitude);
        foreach (var hit in hits)
        {
            var o = hit.collider.gameObject;
            if (o.gameObject == Game.game.assets.currentPlayerAsset.gameObject)
                continue; // Its ourselve, skip

            var asset = o.GetComponent<X_Asset>();
            if (asset == null)
                continue; // No asset, skip

            if (asset is X_CharacterAsset)
                continue; // Someone else, skip

            if (asset is X_GroundAsset)
                continue; // Ground, skip

            var animation = o.GetComponentInChildren<X_Asset_Animation>();
            if (animation == null)
                continue; // No animation, skip

            occludersToHideCurrentCall.Add(animation);
        }
    }

    private static void HideOccluder(X_Asset_Animation animation)
    {
        animation.occludingPlayerAndMustBeTransparent = true;
    }

    private static void ShowOccluder(X_Asset_Animation animation)
    {
        animation.occludingPlayerAndMustBeTransparent = false;
    }

    private void UpdateVisibilityOfOccluders()
    {
        // Previous hits are first marked to show, and current hits then overwrite that with hide.
        // Example: previous {A, B} and current {B, C} show A, hide B and C, and leave {B, C} as
        // the previous list for the next call.
        var dict = new Dictionary<X_Asset_Animation, bool>();

        foreach (var occluder in occludersToHidePreviousCall)
        {
            if (!dict.ContainsKey(occluder)) dict.Add(occluder, true);
            dict[occluder] = true;
        }

        occludersToHidePreviousCall.Clear();

        foreach (var occluder in occludersToHideCurrentCall)
        {
            if (!dict.ContainsKey(occluder)) dict.Add(occluder, false);
            dict[occluder] = false;
            occludersToHidePreviousCall.Add(occluder);
        }

        occludersToHideCurrentCall.Clear();

        foreach (var entry in dict)
            if (entry.Value)
                ShowOccluder(entry.Key);
            else
                HideOccluder(entry.Key);
    }

    private void ManageOccluders()
    {
        DetectOccluders();
        UpdateVisibilityOfOccluders();
    }
}
