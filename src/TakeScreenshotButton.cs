/*
 * On click, runs the base click handling, then starts the save controller's manual screenshot
 * coroutine on the Game.
 */
using UnityEngine;

public class TakeScreenshotButton : TalnovoButton {

    public Transform center;
    
    public override void OnClick()
    {
        base.OnClick();

        Debug.Log("Take screenshot pressed.");
        Game.game.StartCoroutine(Game.game.saveGameController.ManualScreenshot());
    }
}
