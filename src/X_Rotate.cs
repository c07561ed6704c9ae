using UnityEngine;

/// <summary>
/// Spins the asset 0.3 degrees per loop step in play; each DoPower toggles spinning, which starts
/// on.
/// </summary>
public class X_Rotate : X_Power
{
    private bool isRotating = true;

	public override void DoPower()
    {
		isRotating = !isRotating;
	}

	public override void Loop ()
	{	
		base.Loop ();

        if (game.gui.guiState != GuiState.play) return;
		if (!isRotating) return;

		asset.transform.Rotate (0, 0.3f, 0);
	}
}
