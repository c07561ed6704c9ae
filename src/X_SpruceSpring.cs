/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_SpruceSpring : X_Asset
{
    public X_SpruceSpring()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
