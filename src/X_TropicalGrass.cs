/*
 * Subclasses X_Asset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_TropicalGrass : X_Asset
{
    public X_TropicalGrass()
    {
    }
}
