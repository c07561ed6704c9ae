/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Stump3 : X_Asset
{
    public X_Stump3()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
