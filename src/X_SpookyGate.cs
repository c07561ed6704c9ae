/*
 * Subclasses X_FractionAsset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_SpookyGate : X_FractionAsset
{
    public X_SpookyGate()
    {
    }
}
