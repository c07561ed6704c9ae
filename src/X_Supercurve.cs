/*
 * Overrides both X_GroundAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Supercurve : X_GroundAsset
{
    public X_Supercurve()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
