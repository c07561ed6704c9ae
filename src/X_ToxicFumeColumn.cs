/*
 * Subclasses X_Asset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_ToxicFumeColumn : X_Asset
{
    public X_ToxicFumeColumn()
    {
    }

}
