/*
 * X_PickupAsset subtype whose initialization and per-frame hooks both do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_Stapled_Coins : X_PickupAsset
{
    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {

    }
}
