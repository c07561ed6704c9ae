/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Stall_Cloth : X_Asset
{
    public X_Stall_Cloth()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
