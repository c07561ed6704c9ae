/*
 * Asset that plays its idle animation at initialization and adds nothing per frame.
 */
using UnityEngine;

public class X_Stickman : X_Asset
{
    protected override void InitializationChild()
    {
        _animation.PlayAnimation("idle");
    }

    protected override void UpdateChild()
    {

    }
}
