/*
 * InputField subclass that stores the Game reference passed to Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableInputField : InputField
{
    Game game;

    public void Initialization (Game game)
    {
        this.game = game;
    }
    
}
