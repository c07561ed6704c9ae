/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding no behaviour.
 */
using UnityEngine;

public class X_Stack_Material_Pirate : X_Asset
{
    public X_Stack_Material_Pirate()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
