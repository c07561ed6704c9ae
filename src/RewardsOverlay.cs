/*
 * Reward panel; both buttons close it through the GUI, and Play Now also switches to editor play
 * when fraction assets exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardsOverlay : Panel
{
	Game game;

	public Text rewardText;
	public Button confirmButton;
	public Image rewardIcon;
	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void PressPlayNow()
	{
		CloseRewards();
		if(game.assets.fractionAssets.Count > 0)
		{
			game.gui.ChangeSubState(GuiSubState.editorPlay);
		}
		else
		{
			CloseRewards();
		}
	}

    public void SetText()
    {
        rewardText.text = "You've built your own game. \n You can play your game anytime!";
    }

	public void PressThanksLater()
	{
        CloseRewards();
	}

    void CloseRewards() {
        game.gui.CloseRewards();
    }
}
