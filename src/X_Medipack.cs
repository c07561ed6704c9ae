/*
 * A pickup type overriding only UpdateChild, with an empty body; initialization is inherited.
 */
using UnityEngine;

public class X_Medipack : X_PickupAsset
{
    protected override void UpdateChild()
    {

    }
}
