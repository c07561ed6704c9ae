/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TableLamp : X_Asset
{
    public X_TableLamp()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
