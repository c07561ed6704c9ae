/*
 * An X_CharacterAsset whose InitializationChild and UpdateChild overrides are both empty.
 */
using UnityEngine;

public class X_Skullblade : X_CharacterAsset
{
    protected override void InitializationChild() { }
    protected override void UpdateChild() { }
}
