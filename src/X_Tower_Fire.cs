/*
 * Overrides InitializationChild and UpdateChild of X_FractionAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_Tower_Fire : X_FractionAsset
{
    public X_Tower_Fire()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
