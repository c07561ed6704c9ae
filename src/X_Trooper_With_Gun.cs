/*
 * Overrides InitializationChild and UpdateChild of X_CharacterAsset with empty bodies, adding no
 * behaviour.
 */
using UnityEngine;

public class X_Trooper_With_Gun : X_CharacterAsset
{
    public X_Trooper_With_Gun()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
