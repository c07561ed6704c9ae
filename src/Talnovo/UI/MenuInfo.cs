/*
 * Fills in the title, description and thumbnail from the selected asset each time the panel is
 * enabled. A selection must exist before the panel is enabled, since the asset is read without a
 * check.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class MenuInfo : MonoBehaviour
    {
        [SerializeField] private Text title = null;
        [SerializeField] private Image thumbnail = null;
        [SerializeField] private Text description = null;

        private void OnEnable()
        {
            X_Asset selectedAsset = Game.game.controls.selectAndDrag.GetSelectedAsset();
            title.text = selectedAsset.Name;
            description.text = selectedAsset.description;
            thumbnail.sprite = selectedAsset.icon;
        }
    }
}
