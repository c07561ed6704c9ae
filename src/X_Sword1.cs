/*
 * Overrides both X_PickupAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Sword1 : X_PickupAsset
{
    public X_Sword1()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
