/*
 * Overrides both X_Asset child hooks with empty bodies, adding nothing.
 */
using UnityEngine;

public class X_TowerElement : X_Asset
{
	public X_TowerElement()
	{
	}
	
	protected override void InitializationChild()
	{
		
	}
	
	protected override void UpdateChild()
	{
		
	}
}
