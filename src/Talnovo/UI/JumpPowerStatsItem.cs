/*
 * Shows and edits the jump power of the selected asset on a slider, but only for character assets:
 * Setup hides the item for other asset types, and SetStat then changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
public class JumpPowerStatsItem : StatsItem
{
	public override void Setup()
	{
		if(Game.game.controls.selectAndDrag.GetSelectedAsset() is X_CharacterAsset)
		{
			X_CharacterAsset selectedAsset = (X_CharacterAsset)Game.game.controls.selectAndDrag.GetSelectedAsset();
			float InitialValue = selectedAsset.InitialJumpPower;
			// A null custom value means no override, so the slider starts at the initial power.
			float CustomValue = selectedAsset.CustomJumpPower ?? InitialValue;

			SetupSlider(InitialValue, CustomValue);
		}
		else
		{
			gameObject.SetActive(false);
		}	
	}

	public override void SetStat()
	{
		if(Game.game.controls.selectAndDrag.GetSelectedAsset() is X_CharacterAsset)
		{
			((X_CharacterAsset)Game.game.controls.selectAndDrag.GetSelectedAsset()).CustomJumpPower = slider.value;
			SetNumber(slider.value);
		}
	}
}
}
