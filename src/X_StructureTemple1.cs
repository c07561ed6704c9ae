/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_StructureTemple1 : X_Asset
{
    public X_StructureTemple1()
    {
    }

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {   
    }

}
