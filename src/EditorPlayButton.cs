using UnityEngine;

/// <summary>
/// Starts the editor's test play, through character selection when there is more than one
/// playable character. center is where the tutorial points at the button.
/// </summary>
public class EditorPlayButton : TalnovoButton
{
    public Transform center;

    public override void OnClick()
    {
        base.OnClick();
        game.gui.ChangeSubState(GuiSubState.editorSelect);
    }
}
