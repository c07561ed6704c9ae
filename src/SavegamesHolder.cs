/*
 * Panel that holds a layout element and stores the game passed to Initialization.
 */
using UnityEngine;

public class SavegamesHolder : Panel
{
    private Game game;

    public UnityEngine.UI.LayoutElement layoutElement;

    public void Initialization( Game game )
    {
        this.game = game;
    }

    // eof
}
