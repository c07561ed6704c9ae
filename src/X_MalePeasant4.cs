/*
 * A character asset type; both hook overrides contain no code.
 */
using UnityEngine;

public class X_MalePeasant4 : X_CharacterAsset
{

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
