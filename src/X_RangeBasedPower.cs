/*
 * Toggle power that tracks a current target; subclasses supply the target by overriding
 * GetClosestTarget, which returns null here.
 */
using UnityEngine;

public class X_RangeBasedPower : X_StatechangingPower
{
    protected X_Asset currentTarget = null;

	public override void Recycle() 
	{
        base.Recycle();
		currentTarget = null;
	}

	protected virtual X_Asset GetClosestTarget() {
		return null;
	}

    protected float GetDistance()
	{
		// Centre distance minus the target's widest extent, e.g. 3 and 0.5 give 2.5; needs
		// currentTarget set.
		float distance = Vector3.Distance (asset.transform.position, currentTarget.transform.position) - currentTarget.anatomy.GetMaxWidthExtents ();
		return distance;
	}

}
