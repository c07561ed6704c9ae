/*
 * Slider row for a selected character's attack power. Setup hides the row when the selection is
 * not a character, or else fills the slider from the stored values. SetStat writes the slider
 * value back and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class AttackPowerStatsItem : StatsItem
    {
        public override void Setup()
        {
            var asset = Game.game.controls.selectAndDrag.GetSelectedAsset();
            if (asset is X_CharacterAsset)
            {
                var characterAsset = (X_CharacterAsset)asset;
                float initialValue = characterAsset.InitialAttackPower;
                // A custom value overrides the initial one. For example, initial 10 with no custom
                // value sets the slider to 10 and 10; with custom 14 it starts at 14.
                float currentValue = characterAsset.CustomAttackPower ?? initialValue;
                SetupSlider(initialValue, currentValue);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        public override void SetStat()
        {
            X_CharacterAsset characterAsset = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;

            // Nothing is written when the selection is not a character.
            if (characterAsset)
            {
                characterAsset.CustomAttackPower = slider.value;
                SetNumber(slider.value);
            }
        }
    }
}
