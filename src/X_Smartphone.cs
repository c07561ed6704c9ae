/*
 * A pickup that pulses its model's scale around restingScale, which is captured at initialization.
 * Each update adds sin(time × 5) × 0.1 to every axis, so the offset ranges from −0.1 to +0.1.
 */
using UnityEngine;

public class X_Smartphone : X_PickupAsset
{
    const float speed = 5f;
    const float size = 0.1f;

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
        float scale = Mathf.Sin(Time.time * speed) * size;
        Vector3 scaleVector = new Vector3(scale, scale, scale);
        _animation.transform.localScale = restingScale + scaleVector;
    }
}
