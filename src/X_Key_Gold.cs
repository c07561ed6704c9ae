/*
 * A pickup whose _animation transform pulses in scale every frame around the scale captured at
 * initialization.
 */
using UnityEngine;

public class X_Key_Gold : X_PickupAsset
{
    const float speed = 5;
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
        // The offset runs from −0.1 to +0.1 on each axis and repeats every 2π/5 ≈ 1.26 s.
        float f = Mathf.Sin(Time.time * speed) * size;
        Vector3 added = new Vector3(f, f, f);
        _animation.transform.localScale = restingScale + added;
    }
}
