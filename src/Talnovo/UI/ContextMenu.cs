/*
 * Drives the context menu for whichever asset is currently selected. Show opens it only when the
 * context-menu condition allows. UpdateMenu reads the selection from the game's select-and-drag
 * control, shows or hides each sub-menu button according to the asset's type, recolours the skin
 * and team buttons, and refreshes every sub-menu. CloseMenu clears the selection rather than
 * hiding this object.
 */
using Talnovo.Conditions;
using Talnovo.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talnovo.UI
{

    public class ContextMenu : MonoBehaviour
    {
        [SerializeField] private ContextMenuMain menuMain = null;
        [SerializeField] private Image assetInfoButtonImage = null;
        [SerializeField] private MenuControls menuControls = null;
        [SerializeField] private MenuSkins menuSkins = null;
        [SerializeField] private MenuTeam menuTeam = null;
        [SerializeField] private Button menuControlsButton = null;
        [SerializeField] private Button menuTeamButton = null;
        [SerializeField] private Image menuTeamButtonFlag = null;
        [SerializeField] private Image menuTeamButtonFlagColorImage = null;
        [SerializeField] private Button menuStatsButton = null;
        [SerializeField] private Button menuSkinsButton = null;
        [SerializeField] private Image menuSkinButtonColorImage = null;
        [SerializeField] private Button menuDialogueButton = null;
        [SerializeField] private DialogueCreator dialogueCreator = null;
        [SerializeField] private MenuStyles menuStyles = null;
        [SerializeField] private MenuBehaviours menuBehaviours = null;
        [SerializeField] private Button menuBehavioursButton = null;
        /// <summary>
        /// Raised by ResetMenu, which UpdateMenu calls for every selected asset that is not a
        /// character asset.
        /// </summary>
        [SerializeField] private UnityEvent onReset = null;

        public void Show()
        {
            if (!ConditionHandler.ContextMenu.IsAllowed())
                return;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void CloseMenu()
        {
            // Passing null clears the selection. Unlike Hide, this does not deactivate the menu
            // object.
            Game.game.controls.selectAndDrag.SelectAsset(null);
        }

        public ContextMenuMain GetContextMenuMain()
        {
            return menuMain;
        }


        public void ShowStylesMenu()
        {
            // Swaps the main panel for the styles panel, then refreshes the styles menu so it
            // reflects the current selection.
            menuMain.gameObject.SetActive(false);
            menuStyles.gameObject.SetActive(true);
            menuStyles.UpdateMenu();
        }

        public void UpdateMenu()
        {
            X_Asset asset = Game.game.controls.selectAndDrag.GetSelectedAsset();
            // With nothing selected, the menu is left as it was, because every step below reads
            // the asset.
            if (asset == null)
                return;
            SetButtonsActive(asset);
            if (Game.game != null)
            {
                assetInfoButtonImage.sprite = asset.icon;
            }
            menuControls.UpdateMenu();
            menuSkins.UpdateMenu();
            menuStyles.UpdateMenu();
            menuBehaviours.UpdateMenu();

            // Runs after all sub-menus have refreshed, so onReset sees their updated state.
            if (!(asset is X_CharacterAsset))
                ResetMenu();
        }

        private void SetButtonsActive(X_Asset selectedAsset)
        {
            X_FractionAsset fractionAsset = selectedAsset as X_FractionAsset;
            // Uses Unity's object-to-bool conversion. A non-fraction asset casts to null, which
            // gives false.
            bool showFractionButton = fractionAsset;
            bool showBehavioursButton = selectedAsset is X_CharacterAsset;
            menuTeamButton.gameObject.SetActive(showFractionButton);
            if (showFractionButton)
            {
                SetTeamButtonImage(fractionAsset);
                menuTeam.UpdateMenu();
            }
            menuBehavioursButton.gameObject.SetActive(showBehavioursButton);
            // The && short-circuits, so powers is only read when fractionAsset is non-null.
            menuControlsButton.gameObject.SetActive(showFractionButton && fractionAsset.powers.HasControls());
            // The skins button appears only when there are at least two skins. A Count of 1 hides
            // it.
            menuSkinsButton.gameObject.SetActive(selectedAsset.assetSkins.Count > 1);
            SetSkinButtonImage(selectedAsset);
            // Needs a current player asset, and the selection must not be a playable fraction. Any
            // non-fraction asset qualifies.
            menuDialogueButton.gameObject.SetActive(Game.game.assets.currentPlayerAsset
                && (fractionAsset == null || !fractionAsset.isPlayable));
        }

        private void SetSkinButtonImage(X_Asset asset)
        {
            menuSkinButtonColorImage.color = asset.GetCurrentSkin().color;
        }

        private void SetTeamButtonImage(X_FractionAsset fractionAsset)
        {
            menuTeamButtonFlag.gameObject.SetActive(true);
            // The Fraction value is cast to int to pick the team colour shown on the flag.
            menuTeamButtonFlagColorImage.color = menuTeam.GetTeamColor((int)fractionAsset.Fraction).color;
        }

        public void OpenDialogueCreator()
        {
            X_Asset asset = Game.game.controls.selectAndDrag.GetSelectedAsset();
            // Unity's bool check is also false for a destroyed asset, not only for a null one.
            if (!asset)
                return;
            dialogueCreator.OpenDialogueCreator(asset);
        }

        public void ResetMenu()
        {
            onReset.Invoke();
        }

        public MenuStyles GetMenuStyles()
        {
            return menuStyles;
        }

        public MenuTeam GetMenuTeam()
        {
            return menuTeam;
        }
    }

}
