/*
 * Subclasses X_FractionAsset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_Tower_Lightning : X_FractionAsset
{
    public X_Tower_Lightning()
    {
    }
}
