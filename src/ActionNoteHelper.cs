/*
 * Base class for a pulsing screen button tied to one action type. The Dismount variant shows only
 * during play while the current player has something mounted on it, and dismounts on press.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionNoteHelper : MonoBehaviour
{
	public Game game { get; set; }
	public PlayerAction.ActionType ActionType { get; set; }

	protected Image button;

	public virtual void Initialization(Game game, PlayerAction.ActionType actionType)
	{
		this.game = game;
		ActionType = actionType;
		button = GetComponentInChildren<Image>();
		// The button stays hidden until a subclass enables it.
		button.enabled = false;
	}

	public virtual void Update()
	{
		Pulsate();
	}

	void Pulsate()
	{
		float pulseScale = 1f;
		float sinScale = Mathf.Sin(Time.time * 10);
		pulseScale = 0.9f + sinScale / 50;

		button.transform.localScale = new Vector3(pulseScale, pulseScale, pulseScale);
	}
}

public class ActionNoteHelper_Dismount : ActionNoteHelper
{
	public override void Update()
	{
		base.Update();
		Displaying();
	}

	void Displaying()
	{
		// This is evaluated every frame, so the button hides again when play ends or the mount is
		// released.
		button.enabled = game.assets.currentPlayerAsset?.mountedAssetOnMe &&
		                 (game.gui.guiSubState == GuiSubState.playPlay ||
		                  game.gui.guiSubState == GuiSubState.editorPlay);
		if (button.enabled)
		{
			base.Update();
		}
	}

	public void OnPressed()
	{
		game.assets.currentPlayerAsset.DismountFromMe();
	}
}
