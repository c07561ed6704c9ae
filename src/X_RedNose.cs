/*
 * A pickup whose model pulses in scale on every update. The animation's local scale becomes its
 * starting scale plus sin(time × 5) × 0.1 on each axis, so a scale of 1 swings between 0.9 and
 * 1.1.
 */
using UnityEngine;

public class X_RedNose : X_PickupAsset
{
    Vector3 modelStartScale;
    const float speed = 5f;
    const float size = 0.1f;

    protected override void InitializationChild()
    {
        modelStartScale = _animation.transform.localScale;
    }

    protected override void UpdateChild()
    {
        Hover();
    }

    void Hover()
    {
        float scale = Mathf.Sin(Time.time * speed) * size;
        Vector3 scaleVector = new Vector3(scale, scale, scale);
        _animation.transform.localScale = modelStartScale + scaleVector;
    }
}
