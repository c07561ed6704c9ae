/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Spruce : X_Asset
{
    public X_Spruce()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
