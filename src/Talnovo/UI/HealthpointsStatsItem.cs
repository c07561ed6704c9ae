/*
 * Shows and edits the selected asset's maximum hitpoints on a slider, starting from the custom
 * value or, when none is set, the initial one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
public class HealthpointsStatsItem : StatsItem
{
	public override void Setup()
	{
		X_Asset selectedAsset = Game.game.controls.selectAndDrag.GetSelectedAsset();
		if (!selectedAsset) return;

		float InitialValue = selectedAsset.InitialMaxHitpoints;
		float CustomValue = selectedAsset.CustomMaxHitpoints ?? InitialValue;
		
		SetupSlider(InitialValue, CustomValue);
	}

	public override void SetStat()
	{
		// The cast truncates, so a slider value of 57.8 stores 57, while SetNumber still receives
		// 57.8.
		Game.game.controls.selectAndDrag.GetSelectedAsset().CustomMaxHitpoints = (int)slider.value;
		SetNumber(slider.value);
	}
}
}
