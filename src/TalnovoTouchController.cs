/*
 * Passes TouchScript screen-transform gesture deltas to the camera touch controller. The handler
 * is subscribed only while this component is enabled.
 */
using UnityEngine;

public class TalnovoTouchController : MonoBehaviour
{
	private Game game;

	public void Initialization(Game game)
	{
		this.game = game;
		cameraTouchController.Initialization(game);
	}

	public TouchScript.Gestures.ScreenTransformGesture ManipulationGesture;

	public CameraTouchController cameraTouchController;

	[HideInInspector]
	public Vector3 betweenFingersPosition = Vector3.zero;

	void OnEnable()
	{
		ManipulationGesture.Transformed += ManipulationTransformedHandler;
	}

	void OnDisable()
	{
		ManipulationGesture.Transformed -= ManipulationTransformedHandler;
	}

	private void ManipulationTransformedHandler(object sender, System.EventArgs e)
	{
		// Outside the editor active, editor play and play play substates, the camera values are
		// left untouched.
		if (game.gui.guiSubState != GuiSubState.editorActive && game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay)
			return;
		cameraTouchController.moveValue = ManipulationGesture.DeltaPosition;
		// DeltaScale is a ratio where 1 means no change, so 1.05 becomes a zoom of 0.05.
		cameraTouchController.zoomValue = ManipulationGesture.DeltaScale - 1;
		cameraTouchController.rotateValue = ManipulationGesture.DeltaRotation;
	}
}
