/*
 * Overrides both X_FractionAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TowerEvil1 : X_FractionAsset
{
    public X_TowerEvil1()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
