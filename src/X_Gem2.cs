/*
 * A pickup type; both of its InitializationChild and UpdateChild overrides have empty bodies.
 */
using UnityEngine;

public class X_Gem2 : X_PickupAsset
{
	
	protected override void InitializationChild ()
	{
        
	}


	protected override void UpdateChild () 
	{
        
    }
}
