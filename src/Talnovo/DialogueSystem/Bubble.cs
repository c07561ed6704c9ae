/*
 * A single chat bubble in the dialogue editor that switches between an editable input field and a
 * read-only label. Dialogue takes bubbles from its pools or its templates and calls SetDialogue
 * before Edit or Setup, because both of those read that dialogue's player and other assets to pick
 * the icon. Done is the commit step: it copies the typed text into the label, then either discards
 * an empty bubble or stores a filled one, saves, and opens a bubble for the opposite speaker so
 * that turns alternate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.DialogueSystem {
    public class Bubble : MonoBehaviour {
        public enum BubbleType {
            Other,
            Player,
        }

        [SerializeField] private InputField inputField;
        [SerializeField] private Text       label;
        [SerializeField] private Button     button;

        private Dialogue    dialogue;
        private BubbleType  bubbleType;

        private float  height;
        [SerializeField] private Image icon;

        public void SetDialogue(Dialogue dialogue) { this.dialogue = dialogue; }
        public Dialogue GetDialogue() { return dialogue; }

        /// <summary>
        /// Prefills the input field with the current label text and focuses it, then hides the
        /// label and disables the button until EditOff, so the bubble cannot be clicked while it is
        /// being typed in.
        /// </summary>
        public void Edit() {
            if (inputField != null) {
                inputField.text = label.text;
                inputField.gameObject.SetActive(true);
                inputField.Select();
            }
            
            if (bubbleType == BubbleType.Other) {
                this.icon.sprite = dialogue.otherAsset.icon; 
            }
            else if (bubbleType == BubbleType.Player) {
                this.icon.sprite = dialogue.playerAsset.icon;
            }

            label.gameObject.SetActive(false);
            if (button != null) {
                button.interactable = false;
            }
        }

        /// <summary>
        /// Copies the input text back into the label, so the label ends up holding whatever was
        /// typed; a bubble without an input field keeps its label text.
        /// </summary>
        public void EditOff() {
            if (inputField != null) {
                inputField.gameObject.SetActive(false);
                label.text = inputField.text;
            }
            label.gameObject.SetActive(true);
            if (button != null) {
                button.interactable = true;
            }
        }

        /// <summary>
        /// Example: finishing a filled Other bubble stores it, saves, and queues a Player bubble
        /// for the next frame; finishing an empty one sends it back to its pool and saves the
        /// shorter list.
        /// </summary>
        public void Done() {
            EditOff();
            if (string.IsNullOrEmpty(inputField.text)) {
                dialogue.RemoveBubble(this);
                dialogue.RemoveBubbleFromDialogue(this);
                dialogue.Save();
            }
            else {
                dialogue.AddBubbleToDialogue(this);
                dialogue.Save();
                
                if (bubbleType == BubbleType.Other) {
                    dialogue.AddPlayerBubble();
                }
                else if (bubbleType == BubbleType.Player) {
                    dialogue.AddOtherBubble();
                }
            }
        }

        /// <summary>
        /// The type is set first so that RemoveBubble later returns the bubble to the right pool;
        /// the label takes the stored content directly.
        /// </summary>
        public void Setup(DialogueBubbleData data) {
            SetBubbleType(data.type);
            label.text = data.content;
            
            if (data.type == BubbleType.Other) {
                this.icon.sprite = dialogue.otherAsset.icon;
            }
            else if (data.type == BubbleType.Player) {
                this.icon.sprite = dialogue.playerAsset.icon;
            }
        }

        public void ClearBubble() { label.text = string.Empty; }
        public void SetBubbleType(BubbleType bubbleType) { this.bubbleType = bubbleType; }
        public BubbleType GetBubbleType() { return bubbleType; }
        public string GetContent() { return label.text; }
    }
}
