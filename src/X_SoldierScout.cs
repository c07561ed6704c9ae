/*
 * Derives from X_CharacterAsset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_SoldierScout : X_CharacterAsset
{
}
