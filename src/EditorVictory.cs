/// <summary>
/// Victory screen of the editor's test play.
/// </summary>
public class EditorVictory : Victory
{
    /// <summary>
    /// Like GuiEditorPlay, the screen stays visible only in its own substate.
    /// </summary>
    public void OnSubStateChanged()
    {
        gameObject.SetActive(game.gui.guiSubState == GuiSubState.editorVictory);
    }
}
