/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TrafficLight : X_Asset
{
    public X_TrafficLight()
    {
    }

    protected override void InitializationChild()
    {
        
    }
    
    protected override void UpdateChild()
    {
        
    }
}
