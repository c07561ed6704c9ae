/*
 * A fraction asset type declared with two empty hook overrides.
 */
using UnityEngine;

public class X_GateStonyEvil : X_FractionAsset
{

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
