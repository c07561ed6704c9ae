/*
 * Subclasses X_Asset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_TropicalTrunk : X_Asset
{
    public X_TropicalTrunk()
    {
    }

}
