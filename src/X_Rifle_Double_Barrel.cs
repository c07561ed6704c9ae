/*
 * An X_PickupAsset whose InitializationChild and UpdateChild overrides are both empty.
 */
using UnityEngine;

public class X_Rifle_Double_Barrel : X_PickupAsset {
    protected override void InitializationChild() { }
    protected override void UpdateChild() { }
}
