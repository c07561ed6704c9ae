/*
 * Overrides InitializationChild and UpdateChild of X_FractionAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_StatuePortalEvil : X_FractionAsset
{
    public X_StatuePortalEvil()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
