using UnityEngine;

/// <summary>
/// Ends the editor's test play and goes back to build mode, restoring the scene from before the
/// play. center is where the tutorial points at the button.
/// </summary>
public class EditorPlayStopButton : TalnovoButton
{
    public Transform center;

    public override void OnClick()
    {
        base.OnClick();
        game.gui.PressedEditorCancel();
    }
}
