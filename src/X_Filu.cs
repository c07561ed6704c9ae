/*
 * Character asset with no members; all behavior comes from X_CharacterAsset.
 */
using UnityEngine;

public class X_Filu : X_CharacterAsset
{
}
