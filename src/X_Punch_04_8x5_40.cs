/*
 * An asset type whose initialization and update hooks are both empty.
 */
using UnityEngine;

public class X_Punch_04_8x5_40 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
