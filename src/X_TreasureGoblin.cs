/*
 * Overrides InitializationChild and UpdateChild of X_CharacterAsset with empty bodies, adding
 * nothing.
 */
using UnityEngine;

public class X_TreasureGoblin : X_CharacterAsset
{
    public X_TreasureGoblin()
    {
    }

    protected override void InitializationChild()
    {
        
    }

    protected override void UpdateChild()
    {
        
    }
}
