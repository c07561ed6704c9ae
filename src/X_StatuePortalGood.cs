/*
 * Overrides InitializationChild and UpdateChild of X_FractionAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_StatuePortalGood : X_FractionAsset
{
    public X_StatuePortalGood()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
