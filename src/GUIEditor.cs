/*
 * Sets up the editor overlay's child panels with the shared Game and shows or hides the editor
 * button bar.
 */
using UnityEngine;
using Talnovo.Multiplayer;

public class GUIEditor : Panel
{
	private Game game;
	public EditorButtons editorButtons;
	public Panel editorPlayPanel;
	public GuiEditorPlay editorPlay;
	public EditorVictory guiVictory;
	public EditorFailure guiFailure;
	public UtilityButtons utilityButtons;


	public void Initialization(Game game)
	{
		this.game = game;
		
		editorButtons.Initialization(game);
		guiVictory.Initialization(game);
		guiFailure.Initialization(game);
		utilityButtons.Initialization(game);
	}

	public void DisplayUtilities()
	{
		// A zero-length fade hides the buttons at once, while DisplayEditor fades them back in
		// with length 1.
		editorButtons.FadeOut(0);
	}

	public void DisplayEditor()
	{
		editorButtons.FadeIn(1f);
	}
}
