/*
 * Explodes on a collision faster than half the asset's maximum hitpoints, unless the asset is
 * stacked.
 */
using UnityEngine;

public class X_Burst : X_Explode
{
    public override void Collide(Collision hit)
    {
        if (!asset.isInStack)
        {
            if (hit.relativeVelocity.magnitude > asset.MaxHitpoints * 0.5f)
            {
                Explode();
            }
        }
    }
}
