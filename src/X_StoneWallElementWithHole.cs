/*
 * Overrides InitializationChild and UpdateChild of X_Asset with empty bodies, adding no behaviour.
 */
using UnityEngine;

public class X_StoneWallElementWithHole : X_Asset
{
    public X_StoneWallElementWithHole()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
