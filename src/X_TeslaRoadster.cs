/*
 * Overrides both X_VehicleAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TeslaRoadster : X_VehicleAsset
{
    public X_TeslaRoadster()
    {
    }

    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {

    }
}
