/*
 * A character asset type adding no members to X_CharacterAsset.
 */
using UnityEngine;


public class X_MobileBallista : X_CharacterAsset
{

}
