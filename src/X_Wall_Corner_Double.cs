/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_Wall_Corner_Double : X_Asset
{
	public X_Wall_Corner_Double()
	{
	}
	
	protected override void InitializationChild()
	{
		
	}
	
	protected override void UpdateChild()
	{
		
	}
}
