/*
 * Pulses the scale of the _animation transform: initialization records its resting scale, then
 * each UpdateChild call adds 0.1 times sin of five times the clock to all three axes.
 */
using UnityEngine;

public class X_Sweet : X_PickupAsset
{
	const float speed = 5f;
	const float size = 0.1f;

    public X_Sweet()
    {
    }

    protected override void InitializationChild()
    {
		restingScale = _animation.transform.localScale;
    }

    protected override void UpdateChild()
	{
		Hover();
	}

	void Hover()
	{
		float offset = Mathf.Sin (Time.time * speed) * size;
		Vector3 delta = new Vector3 (offset, offset, offset);
		_animation.transform.localScale = restingScale + delta;
	}
}
