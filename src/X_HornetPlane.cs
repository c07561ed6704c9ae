/*
 * A chopper subtype whose initialization and update overrides are empty.
 */
using UnityEngine;

public class X_HornetPlane : X_Chopper
{

    protected override void InitializationChild()
    {
        
    }


    protected override void UpdateChild()
    {
        
    }
}
