/*
 * Subclasses X_CharacterAsset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_TreantGuard_Blue : X_CharacterAsset
{
    public X_TreantGuard_Blue()
    {
    }
}
