/*
 * An asset type with empty initialization and update hooks that adds no behavior.
 */
using UnityEngine;

public class X_Punch_03_8x4_32 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
