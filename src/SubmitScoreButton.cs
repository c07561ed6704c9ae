/*
 * Button that stores a Victory panel through SetVictoryPanel and whose click only runs the base
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubmitScoreButton : TalnovoButton
{
    private Victory victoryPanel;

    public override void OnClick()
    {
        base.OnClick();
    }

    public void SetVictoryPanel( Victory victoryPanel )
    {
        this.victoryPanel = victoryPanel;
    }
}
