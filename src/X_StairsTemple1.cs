/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_StairsTemple1 : X_Asset
{
    public X_StairsTemple1()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
