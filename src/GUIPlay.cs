/*
 * Initializes the in-play HUD and the play result screens, and passes substate and snapshot events
 * to the HUD.
 */
using UnityEngine;

public class GUIPlay : Panel
{
    public GUIIngame guiIngame;
    public PlayVictory guiVictory;
    public PlayFailure guiFailure;
    public Panel playPlay;


    public void Initialization(Game game)
    {
        guiIngame.Initialization(game);
        guiVictory.Initialization(game);
        guiFailure.Initialization(game);
    }


    public void OnStateChange()
    {
    }


    public void OnSubstateChange()
    {
        guiIngame.OnSubstateChange();
    }


    public void OnRestoreSnapshot()
    {
        guiIngame.OnRestoreSnapshot();
    }
}
