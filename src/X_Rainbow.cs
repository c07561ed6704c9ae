/*
 * Overrides the inherited InitializationChild and UpdateChild hooks with empty bodies.
 */
using UnityEngine;

public class X_Rainbow : X_GroundAsset
{
    protected override void InitializationChild() { }
    protected override void UpdateChild() { }
}
