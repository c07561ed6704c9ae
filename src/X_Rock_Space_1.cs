/*
 * Overrides the inherited InitializationChild and UpdateChild hooks with empty bodies.
 */
using UnityEngine;

public class X_Rock_Space_1 : X_Asset
{
    protected override void InitializationChild() { }
    protected override void UpdateChild() { }
}
