/*
 * Each test calls Start.Load first, for a fresh server and data folder, then drives the game with
 * Run's command lines of taps, keys, touches and frame waits. The asserts read Game.game's
 * pauseMenuOpen flag, the GUI state and sub-state, Time.timeScale and whether objects are active
 * in the hierarchy.
 */
using UnityEngine;
using Xunit;
using static Start;

// The pause menu from the keyboard: Esc in the editor, in a played game and in the editor's test play.
public class PauseMenuTests
{
    [Fact]
    public void TheFirstEscInTheEditorOpensThePauseMenuAndAfterATouchEscStillDoes()
    {
        Start.Load();
        Run("tap Tutorial/PartOne/Button_Close", "tap Canvas/CreatorUI/Menu/Button_Build_New_Game", "tap CreateNew", "frames 30");

        // The 60 frames after Esc give the menu time to appear before Shown is checked.
        Run("key Escape", "frames 60");
        Assert.True(Shown("Canvas/PauseMenu/Button_Resume"));
        Assert.True(Game.game.pauseMenuOpen);
        Run("tap Canvas/PauseMenu/Button_Resume", "frames 60");
        Assert.False(Shown("Canvas/PauseMenu"));
        Assert.False(Game.game.pauseMenuOpen);

        // The touch at (1700, 200) comes before the second Esc, so this part checks that Esc still
        // opens the menu after the screen was touched.
        Run("touch 1700 200", "key Escape", "frames 60");
        Assert.True(Shown("Canvas/PauseMenu/Button_Resume"));
        Run("tap Canvas/PauseMenu/Button_QuitEditor");
        Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
        Assert.False(Shown("Canvas/PauseMenu"));
    }

    [Fact]
    public void EscPausesAPlayedGameStoppingTimeAndResumeGoesOn()
    {
        Start.Load();
        // The load-from-JSON button plays its savegame at once, so the sub-state is playPlay
        // without the play button being pressed.
        Run("tap Canvas/CreatorUI/Menu/Button_Build_New_Game", "tap Canvas/CreatorUI/BuildView/LoadSavegameFromJSON/Button_Load", "frames 60");
        Assert.Equal(GuiSubState.playPlay, Game.game.gui.guiSubState);

        Run("key Escape", "frames 5");
        Assert.Equal(GuiSubState.playPause, Game.game.gui.guiSubState);
        // The pause stops game time by setting timeScale to 0, and Resume must bring it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Canvas/PauseMenu/Button_Resume"));

        Run("tap Canvas/PauseMenu/Button_Resume", "frames 5");
        Assert.Equal(GuiSubState.playPlay, Game.game.gui.guiSubState);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.game.pauseMenuOpen);
    }

    [Fact]
    public void EscInTheTestPlayReturnsToBuildMode()
    {
        Start.Load();
        // Dragging inventory item #2 into the scene places one asset, so the test play has a scene
        // to run.
        Run("tap Tutorial/PartOne/Button_Close", "tap Canvas/CreatorUI/Menu/Button_Build_New_Game", "tap CreateNew", "frames 30",
            "drag AssetInventoryItem(Clone)#2 1100 600", "frames 20", "tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton", "frames 30");
        Assert.Equal(GuiSubState.editorPlay, Game.game.gui.guiSubState);

        Run("key Escape", "frames 30");

        Assert.Equal(GuiSubState.editorActive, Game.game.gui.guiSubState);
        Assert.True(Game.game.controls.cameras.editorCamera.gameObject.activeSelf);
        Assert.False(Game.game.pauseMenuOpen);
        // Exactly one X_Asset after leaving the test play means the asset placed before Play is
        // still the only one.
        Assert.Single(Object.FindObjectsOfType<X_Asset>());
    }
}
