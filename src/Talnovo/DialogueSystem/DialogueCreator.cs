/*
 * Opens, fills and closes the dialogue editor panel for one pair of assets. While the panel's
 * object is enabled it blocks creator keys and controls, and while it is open it blocks asset
 * deletion; each block is keyed by this object's instance id and released on disable or close.
 * Opening wires the player and other assets into the Dialogue, restores any saved conversation and
 * starts a new Other bubble, and closing unsets the assets.
 */
using Talnovo.Conditions;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;

namespace Talnovo.DialogueSystem {
    public class DialogueCreator : MonoBehaviour {
        [SerializeField] private Dialogue        dialogue;
        [SerializeField] private Text            nameLabel;
        [SerializeField] private InputField      nameInputField;

        [UsedImplicitly]
        private void OnEnable() {
            ConditionHandler.CreatorKeys.Block(gameObject.GetInstanceID());
            ConditionHandler.Controls.Block(gameObject.GetInstanceID());
        }

        [UsedImplicitly]
        private void OnDisable() {
            ConditionHandler.CreatorKeys.Allow(gameObject.GetInstanceID());
            ConditionHandler.Controls.Allow(gameObject.GetInstanceID());
        }

        public void OpenDialogueCreator(X_Asset other) {
            X_Asset player = Game.game.assets.currentPlayerAsset;

            // The editor is not opened unless there is both a current player and a target asset.
            if (player == null || other == null) {
                return;
            }

            ConditionHandler.AssetDeletion.Block(this.gameObject.GetInstanceID());
            Show();
            dialogue.otherAsset         = other;
            dialogue.playerAsset        = player;
            dialogue.otherIcon.sprite   = other.icon;
            dialogue.playerIcon.sprite  = player.icon;
            nameLabel.text              = other.name;
            nameInputField.text         = other.name;
            // Restore is skipped when nothing has been saved; Show has already cleared the panel.
            if (other.DialogueData != null) {
                dialogue.Restore(other.DialogueData);
            }

            // A fresh Other bubble is always appended, queued for the next frame, so editing
            // resumes with the other speaker.
            dialogue.AddOtherBubble();
        }

        public void Close() {
            ConditionHandler.AssetDeletion.Allow(this.gameObject.GetInstanceID());
            // Deactivating here also runs OnDisable, which releases the key and control blocks.
            gameObject.SetActive(false);
            dialogue.otherAsset         = null;
            dialogue.playerAsset        = null;

            if (dialogue.otherIcon && dialogue.playerIcon) {
                dialogue.otherIcon.sprite  = null;
                dialogue.playerIcon.sprite = null;
            }
        }

        /// <summary>
        /// Clear empties only the view; data already saved on the asset stays as it was.
        /// </summary>
        public void CloseAndClear() {
            dialogue.Clear();
            this.Close();
        }

        /// <summary>
        /// Saves before Close, because Close unsets the other asset that Save writes to.
        /// </summary>
        public void SaveAndClose() {
            Game.game.controls.selectAndDrag.GetSelectedAsset().CheckIfNeedsNotificationAndAdd();
            dialogue.Save();
            nameLabel?.gameObject.SetActive(true);
            nameInputField?.gameObject.SetActive(false);
            this.Close();

            Talnovo.UI.ContextMenu cm = Game.game.gui.GetContextMenu();
            cm?.GetContextMenuMain().gameObject.SetActive(true);
        }

        public void Show() {
            ConditionHandler.AssetDeletion.Block(this.gameObject.GetInstanceID());
            dialogue.Clear();
            gameObject.SetActive(true);
        }

        public void Hide() {
            ConditionHandler.AssetDeletion.Allow(this.gameObject.GetInstanceID());
            gameObject.SetActive(false);
        }
        
        public Dialogue GetDialogue() { return dialogue; }

        /// <summary>
        /// Renames the other asset from the input field and saves, and the label and input field
        /// swap back to display mode.
        /// </summary>
        public void SetOtherName() {
            dialogue.otherAsset.name    = nameInputField.text;
            nameLabel.text              = nameInputField.text;
            nameLabel.gameObject.SetActive(true);
            nameInputField.gameObject.SetActive(false);
            dialogue.Save();
        }
    }
}
