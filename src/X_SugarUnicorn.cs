/*
 * Overrides InitializationChild and UpdateChild of X_CharacterAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_SugarUnicorn : X_CharacterAsset
{
    public X_SugarUnicorn()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
