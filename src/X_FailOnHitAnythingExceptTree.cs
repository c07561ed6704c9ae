/*
 * Makes an asset latch onto a tree it touches during play, scoring big points and ringing a bell,
 * then orbiting that tree every frame. Any other collision faster than the impact threshold blasts
 * the asset and, during play, reports failure to the GUI. Sticking makes the rigidbody kinematic
 * so physics stops moving it. Both initialization and snapshot restore unstick it, so a restored
 * level starts with the asset free.
 */
using UnityEngine;

/// <summary>
/// Sticks to a tree and spins round it for points; any other hit above the impact threshold blasts
/// the asset and calls failure during play.
/// </summary>
public class X_FailOnHitAnythingExceptTree : X_Blast
{
    private X_GreenChristmasTree stickedOnTree = null;
    public AudioClip victorySound;
    /// <summary>
    /// Relative speed a non-tree hit must exceed to blast; e.g. a hit at 1.5 blasts, one at 0.8
    /// does nothing.
    /// </summary>
    private float impactForce = 1f;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);

        UnstickFromTree();
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        UnstickFromTree();
    }

    public override void Collide(Collision hit)
    {
        // A tree hit outside the play sub-states does not stick and falls through to the impact
        // check below.
        if (hit.transform.GetComponent<X_GreenChristmasTree>())
        {
            if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
            {
                StickOnTree(hit.transform.GetComponent<X_GreenChristmasTree>());
                game.controls.gameMechanics.DoPoinzBig();
                asset.PlaySound("christmasBell");
                return;
            }
		}

        // Assets flagged as in a stack are never blasted here, whatever the impact speed.
        if (hit.relativeVelocity.magnitude > impactForce && !asset.isInStack)
		{
            Blast();

            if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
            {
                game.gui.CallFailure(string.Empty);
            }
        }
    }

    private void Update()
    {
        if (stickedOnTree != null)
		{
            // Orbits 0.3 degrees per frame about the world up axis through the tree, so the orbit
            // speed follows the frame rate.
            asset.transform.RotateAround(stickedOnTree.transform.position, Vector3.up, 0.3f);
		}
    }

    private void StickOnTree(X_GreenChristmasTree stickedOnTree)
	{
        asset._rigidbody.isKinematic = true;
        this.stickedOnTree = stickedOnTree;
    }

    private void UnstickFromTree()
    {
        asset._rigidbody.isKinematic = false;
        stickedOnTree = null;
    }
}
