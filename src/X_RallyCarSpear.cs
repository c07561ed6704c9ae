/*
 * An X_VehicleAsset whose InitializationChild and UpdateChild overrides are both empty.
 */
using UnityEngine;

public class X_RallyCarSpear : X_VehicleAsset
{
    protected override void InitializationChild() { }
    protected override void UpdateChild() { }
}
