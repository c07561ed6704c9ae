/*
 * Forwards collisions faster than the asset's impact threshold to the asset's impact handler.
 */
using UnityEngine;

public class X_OnImpact : X_Power
{

	public override void Collide(Collision hit)
	{
		if (hit.relativeVelocity.magnitude > asset.triggerOnImpactMagnitude)
		{
			asset.OnImpact(hit);
		}
	}

}
