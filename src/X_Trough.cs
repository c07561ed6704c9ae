/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Trough : X_Asset
{
    public X_Trough()
    {
    }

    protected override void InitializationChild()
    {
        
    }
    
    protected override void UpdateChild()
    {
        
    }
}
