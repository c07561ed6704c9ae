/*
 * X_CharacterAsset subtype with empty InitializationChild and UpdateChild overrides.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_Overpass2 : X_CharacterAsset
{
    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {

    }
}
