/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TLet : X_Asset
{
    public X_TLet()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
