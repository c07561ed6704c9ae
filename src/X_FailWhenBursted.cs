/*
 * Bursts through the base burst power, then during play starts the GUI's coroutine named for
 * delayed failure, passing it 1 second.
 */
using UnityEngine;

public class X_FailWhenBursted : X_Burst
{
	public override void Initialization (Game game, X_Asset asset) 
	{
		base.Initialization (game, asset);
	}

	public override void DoPower ()
	{
		base.DoPower ();

		if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
		{
            game.gui.StartCoroutine("CallFailureDelay", 1f);
		}
	}
}
