/*
 * A ground asset type whose two hook overrides are empty.
 */
using UnityEngine;

public class X_Island_02 : X_GroundAsset
{

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
