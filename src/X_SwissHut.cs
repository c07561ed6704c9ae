/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_SwissHut : X_Asset
{
    public X_SwissHut()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
