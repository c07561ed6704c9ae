/*
 * Game status for a win; it calls GameStatus for initialization and display and adds nothing.
 */
using UnityEngine;

public class Victory : GameStatus {

    public Victory()
        : base()
    {
    }
    // Use this for initialization
    public override void Initialization (Game game) {
        base.Initialization(game);
	}

    public override void ShowStatus()
    {
        base.ShowStatus();
    }
}
