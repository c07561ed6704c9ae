/*
 * A stats slider for the charging distance of the selected character asset. Setup seeds it with
 * the initial value and the custom override, using the initial value when no override exists, and
 * hides the item for any other selection. SetStat writes the slider value back as the override.
 */
namespace Talnovo.UI
{
    public class ChargingDistanceStatsItem : StatsItem
    {
        public override void Setup()
        {
            if (Game.game.controls.selectAndDrag.GetSelectedAsset() is X_CharacterAsset)
            {
                X_CharacterAsset characterAsset = (X_CharacterAsset)Game.game.controls.selectAndDrag.GetSelectedAsset();
                float initialValue = characterAsset.InitialChargingDistance;
                float customValue = characterAsset.CustomChargingDistance ?? initialValue;
                SetupSlider(initialValue, customValue);
            }
            else
                gameObject.SetActive(false);
        }

        public override void SetStat()
        {
            if (Game.game.controls.selectAndDrag.GetSelectedAsset() is X_CharacterAsset)
            {
                ((X_CharacterAsset)Game.game.controls.selectAndDrag.GetSelectedAsset()).CustomChargingDistance = slider.value;
                SetNumber(slider.value);
            }
        }
    }
}
