/*
 * Wraps an editable input field and its background; Initialization stores the Game and passes it
 * on to the inner field.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableTextInputField : NewUICanvasGroup 
{
    Game game;
    public EditableInputField inputField;
    public NewUIRect background;

    public void Initialization (Game game)
    {
        this.game = game;
        inputField.Initialization (game);
    }

}
