/*
 * Reports failure to the GUI whenever this asset's death hook fires.
 */
using UnityEngine;

public class X_FailWhenDead : X_Die
{

	public override void OnDead ()
	{
		game.gui.CallFailure(string.Empty);
	}

}
