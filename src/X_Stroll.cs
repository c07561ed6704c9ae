using UnityEngine;

/// <summary>
/// Power whose initialization, update and strolling method all have empty bodies.
/// </summary>
public class X_Stroll : X_Power 
{
	public override void Initialization (Game game, X_Asset asset)
	{

	}

	public void Update ()
	{

	}

	void Strolling ()
	{

	}
}
