/*
 * Overrides InitializationChild and UpdateChild of X_CharacterAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_Trooper_Black : X_CharacterAsset
{
    public X_Trooper_Black()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
