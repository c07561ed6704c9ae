/*
 * Frees a non-moveable asset from kinematic, rotation-frozen physics once a hit exceeds the
 * asset's impact threshold, and pushes it with the hit's relative velocity.
 */
using UnityEngine;

public class X_MoveableOnImpact : X_Power
{
	public override void Collide(Collision hit) 
	{
		if (hit.relativeVelocity.magnitude > asset.triggerOnImpactMagnitude && !asset.moveable)
		{
			asset._rigidbody.isKinematic = false;
			asset._rigidbody.freezeRotation = false;
			asset._rigidbody.AddForce(hit.relativeVelocity);
		}
	}
}
