/*
 * Overrides both X_CharacterAsset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TigerArcher : X_CharacterAsset
{
    public X_TigerArcher()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
