/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_ThujaTree : X_Asset
{
    public X_ThujaTree()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
