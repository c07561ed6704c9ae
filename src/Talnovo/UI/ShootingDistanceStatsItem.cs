/*
 * Slider for the selected character's shooting distance, ranging around its initial value and
 * writing back a custom distance.
 */
namespace Talnovo.UI
{
    public class ShootingDistanceStatsItem : StatsItem
    {
        public override void Setup()
        {
            // Anything other than a selected X_CharacterAsset hides this item.
            var selectedCharacter = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;

            if (selectedCharacter != null)
            {
                float initialValue = selectedCharacter.InitialShootingDistance;
                // With no custom value set, the slider starts at the initial value; for example,
                // initial 6 gives a range of 3 to 12 with the slider at 6.
                float customValue = selectedCharacter.CustomShootingDistance ?? initialValue;

                SetupSlider(initialValue, customValue);
            }
            else
                gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing if the selection is no longer a character.
        /// </summary>
        public override void SetStat()
        {
            var selectedCharacter = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;

            if (selectedCharacter != null)
            {
                selectedCharacter.CustomShootingDistance = slider.value;
                SetNumber(slider.value);
            }
        }
    }
}
