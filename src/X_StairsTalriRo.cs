/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_StairsTalriRo : X_Asset
{
    public X_StairsTalriRo()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
