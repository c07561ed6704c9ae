/*
 * Runs the overlay shown during editor test play. The overlay is active only in the editorPlay
 * substate. Each time it becomes visible, it refreshes the share buttons and the desktop hotkey
 * labels. Initialization stores the original label texts so the hotkey suffixes are always
 * appended to the base text and never pile up. Initialization has to run before OnSubStateChanged,
 * which reads the game and the stored texts.
 */
using UnityEngine;
using Talnovo.Multiplayer;
using UnityEngine.UI;

public class GuiEditorPlay : MonoBehaviour
{
	private Game game;

    [SerializeField]
    public EditorPlayStopButton editorPlayStopButton;


    [SerializeField]
    private ShareSceneButton shareSingleplayerButton;
    [SerializeField]
    private ShareSceneButton shareMultiplayerButton;

    [SerializeField]
    private Text ScreenshotButtonTextPC;
    [SerializeField]
    private Text shareSingleplayerButtonTextPC;
    [SerializeField]
    private Text shareMultiplayerButtonTextPC;

    private string defaultShareSingleplayerPCText;
    private string defaultShareMultiplayerPCText;


	public void Initialization(Game game)
	{
		this.game = game;

        editorPlayStopButton.Initialization(game);

        shareSingleplayerButton.Initialization(game);
        shareMultiplayerButton.Initialization(game);

        defaultShareSingleplayerPCText = shareSingleplayerButtonTextPC.text;
        defaultShareMultiplayerPCText = shareMultiplayerButtonTextPC.text;
	}


	public void OnSubStateChanged()
	{
		// The overlay's own GameObject is switched here, so it is turned off in every substate
		// except editorPlay.
		bool isVisible = game.gui.guiSubState == GuiSubState.editorPlay;
        gameObject.SetActive(isVisible);

        if (!isVisible)
        {
            return;
        }

        SetShareButtons();
        SetHotkeyText();
	}


    public void SetHotkeyText()
    {
		// There is nothing to label until a player asset exists.
		if (!game.assets.currentPlayerAsset)
		{
			return;
		}

        // Hotkey hints are shown only with desktop controls and when the player's controls are not
        // a birdview joystick. The cast gives null for other control types, and null compares as
        // false.
        bool useDefaultHotkeyTexts = game.controls.useDesktopControls 
			&& (game.assets.currentPlayerAsset.activeControls as X_Controls_Joystick_Birdview) == false;
        ScreenshotButtonTextPC.gameObject.SetActive(useDefaultHotkeyTexts);
        shareSingleplayerButtonTextPC.text = defaultShareSingleplayerPCText + (useDefaultHotkeyTexts ? " (1)" : string.Empty);
        shareMultiplayerButtonTextPC.text = defaultShareMultiplayerPCText + (useDefaultHotkeyTexts ? " (2)" : string.Empty);
    }


    private void SetShareButtons()
    {
        shareMultiplayerButton.SetInteractable();
        shareSingleplayerButton.SetInteractable();
    }
}
