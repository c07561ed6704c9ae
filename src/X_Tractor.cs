/*
 * Overrides both X_VehicleAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Tractor : X_VehicleAsset
{
    public X_Tractor()
    {
    }

    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {

    }
}
