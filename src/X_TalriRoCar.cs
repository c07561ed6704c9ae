/*
 * A vehicle asset type with empty initialization and update overrides.
 */
using UnityEngine;


public class X_TalriRoCar : X_VehicleAsset
{

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
