/*
 * Blasts the asset when a collision's relative speed exceeds 8 and the asset is not in a stack.
 * Its other overrides only pass calls through.
 */
using UnityEngine;

public class X_BlastOnImpact : X_Blast
{
    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
    }

    public override void Blast()
    {
        base.Blast();
    }

    public override void Collide(Collision hit)
    {
        if (hit.relativeVelocity.magnitude > 8 && !asset.isInStack)
        {
            Blast();
        }
    }
}
