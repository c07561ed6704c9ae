/*
 * Overrides both X_FractionAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TowerGood1 : X_FractionAsset
{
    public X_TowerGood1()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
