/*
 * List item with a text label whose Initialization only stores game and does not run the base
 * Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : ScrollListItem
{
    public Text label;

    public override void Initialization ( Game game )
    {
        this.game = game;
    }
}
