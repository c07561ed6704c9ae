/*
 * Overrides InitializationChild and UpdateChild of X_GroundAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_StartingLineBrirero : X_GroundAsset
{
    public X_StartingLineBrirero()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
