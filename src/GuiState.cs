/// <summary>
/// Top-level UI states. Gui.ChangeState reads the panels by the numeric values of play and editor.
/// </summary>
public enum GuiState { play, editor, mainMenu, landingPanel, empty };
public enum GuiSubState { playEmpty, editorEmpty, playPlay, editorActive, editorPlay, editorPause, playRelease, playPause, playSelect, editorVictory, editorFailure, playVictory, playFailure, editorSelect, empty };
