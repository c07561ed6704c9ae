/*
 * Attaches an in-game health bar to the asset and decides when it shows. Healing always shows it.
 * Damage shows it when the local player is the victim or the attacker, or when the victim shares
 * the player's fraction and is within 3 units or is always charged. Leaving the play sub-states,
 * snapshot restore and death hide the bar, and removal destroys it.
 */
using UnityEngine;

public class X_ShowHealthpoints : X_Power
{
	public HealthBar healthBar;
    private static float DisplayFriendlyHealthbarRange = 3f;

	public override void Initialization (Game game, X_Asset asset)
	{
		base.Initialization (game, asset);

		CreateHealthBar ();
        healthBar.NotifyPlayerChange();
	}

	private void CreateHealthBar ()
	{
        healthBar = game.gui.guiPlay.guiIngame.AddHealthBar(asset);
	}

	/// <summary>
	/// Replaces the base routing, so this path never calls OnSubStateChangeSpecific; entering play
	/// only refreshes the bar for the current player.
	/// </summary>
	public override void OnSubStateChange (GuiSubState subState)
	{
        if (subState == GuiSubState.playPlay || subState == GuiSubState.editorPlay)
		{
			healthBar.NotifyPlayerChange();
		}
	}

    public override void OnRemove()
    {
        base.OnRemove();

        if(healthBar)
        {
            Destroy(healthBar.gameObject);
        }

    }

    public override void OnRestoreSnapshot() 
	{
		base.OnRestoreSnapshot ();
		healthBar.StopDisplaying();
	}

	public override void OnSubStateChangeSpecific (GuiSubState subState)
	{
		if (healthBar && subState != GuiSubState.playPlay && subState != GuiSubState.editorPlay) 
		{
			healthBar.StopDisplaying();
		}
	}

	public override void OnGainHealthpoints (float amount)
	{
		healthBar.DisplayHealth();
	}

    public override void OnTakeDamage(float damage, X_FractionAsset damageMaker)
    {
        X_FractionAsset thisFractionAsset = asset as X_FractionAsset;
        X_Asset      playerAsset = game.assets.currentPlayerAsset;
        X_CharacterAsset characterPlayerAsset = playerAsset as X_CharacterAsset;

        // E.g. an ally 2 units from the player shows its bar, while one 4 units away shows it only
        // if always charged.
        if ((playerAsset == asset || playerAsset == damageMaker)            ||
             (thisFractionAsset && characterPlayerAsset                     &&
              thisFractionAsset.Fraction == characterPlayerAsset.Fraction   &&
              (Vector3.Distance(thisFractionAsset.transform.position,
                               characterPlayerAsset.transform.position)    <
               DisplayFriendlyHealthbarRange || thisFractionAsset.getAlwaysCharged)))
        {
            healthBar.DisplayHealth();
        }
    }

    public override void OnDead()
    {
        healthBar.StopDisplaying();

    }


}
