/*
 * Button that, after Initialization, switches the GUI to the editor state when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : TalnovoButton
{
    public override void Initialization (Game game)
    {
        base.Initialization (game); 
        button.onClick.AddListener (delegate() {
            game.gui.ChangeState (GuiState.editor, false);
        });
    }
    
}
