/*
 * Panel that holds a grid layout and stores the game it was initialized with.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavegamesGrid : Panel
{
    private Game game;

    public GridLayoutGroup gridLayoutGroup;

    public void Initialization( Game game )
    {
        this.game = game;
    }

    // eof
}
