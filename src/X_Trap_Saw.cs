/*
 * Subclasses X_TrapAsset, declaring nothing beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class X_Trap_Saw : X_TrapAsset
{
    public X_Trap_Saw()
    {
    }
}
