/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_SquaredRingBlue : X_Asset
{
    public X_SquaredRingBlue()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
