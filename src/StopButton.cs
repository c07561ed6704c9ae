/*
 * A button that returns the GUI to edit mode when pressed; Initialization must supply the game
 * first.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class StopButton : TalnovoButton {

    private Game game;

    // Use this for initialization
    [HideInInspector]
    public void Initialization(Game game) {
        this.game = game;
    }

    public void Pressed()
    {
        game.gui.GoEditmode();
    }
}
