/*
 * Play switches the GUI sub-state to editorPlay, passing false.
 */
using UnityEngine;

public class CreatorPlayButton : MonoBehaviour
{
	public void Play()
	{
		Game.game.gui.ChangeSubState(GuiSubState.editorPlay, false);
	}
}
