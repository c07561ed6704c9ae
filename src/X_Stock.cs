/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Stock : X_Asset
{
    public X_Stock()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {   
    }
}
