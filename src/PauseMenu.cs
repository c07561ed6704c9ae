using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Pause menu of build and play mode. Pausing play freezes time, which the playPause substate
/// keeps; resuming goes back to playPlay.
/// </summary>
public class PauseMenu : Panel
{
    private Game game;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void PressedPauseEditor()
    {
        game.pauseMenuOpen = true;
        FadeIn(1f);
    }

    public void PressedPausePlay()
    {
        game.gui.ChangeSubState(GuiSubState.playPause);
        game.pauseMenuOpen = true;
        // A fade would set the time scale back to 1, so the menu is shown at once.
        FadeInAndShow();
        Time.timeScale = 0f;
    }

    [UsedImplicitly]
    public void PressedResume()
    {
        game.pauseMenuOpen = false;
        FadeOut(0f);

        if (game.gui.guiSubState == GuiSubState.playPause)
        {
            game.gui.ChangeSubState(GuiSubState.playPlay);
        }
    }

    /// <summary>
    /// Ends the editor's test play: the snapshot taken when it started is restored.
    /// </summary>
    public void PressedReturnBackToBuildMode()
    {
        game.pauseMenuOpen = false;
        Hide();
        game.gui.PressedEditorCancel();
    }

    public void PressedQuitEditor()
    {
        game.pauseMenuOpen = false;
        Hide();
        game.gui.GoBackToMainMenu();
    }
}
