/*
 * Overrides both X_CharacterAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Training_Pole : X_CharacterAsset
{
    public X_Training_Pole()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
