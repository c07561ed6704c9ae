/*
 * Runs the chat-style dialogue both as an editor and as an in-game player. In editing, bubbles are
 * taken from per-type pools or cloned from templates and kept in display order in a list, and Save
 * turns that list into DialogueData, stores it on the other asset and quick-saves the game. In
 * playback, StartDialogue passes the other asset's stored data to the private overload, which
 * shows one entry per ShowNextDialogueBubble call (from the button or the E key) until the entries
 * run out and StopDialogue restores controls and notifications. Clear is shared by both modes and
 * returns the listed bubbles to their pools.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Talnovo.Conditions;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;

namespace Talnovo.DialogueSystem {
    public class Dialogue : MonoBehaviour {
        public X_Asset       otherAsset;
        public X_Asset       playerAsset;
        public Image         otherIcon;
        public Image         playerIcon;
        public DialogueCreator dialogueCreator;
        
        /// <summary>
        /// Prefabs that are cloned when the pool for the matching type is empty.
        /// </summary>
        [SerializeField] private Bubble otherTemplate;
        [SerializeField] private Bubble playerTemplate;

        /// <summary>
        /// Hidden, cleared bubbles waiting for reuse, one pool per speaker type; RemoveBubble fills
        /// these pools and AddBubble takes from the front.
        /// </summary>
        private List<Bubble> otherPool  = new List<Bubble>();
        private List<Bubble> playerPool = new List<Bubble>();

        private DialogueData dialogueData;

        /// <summary>
        /// Bubbles currently in the dialogue, in display order. Save serialises exactly this list,
        /// so a bubble that is still being typed and has not been finished is left out.
        /// </summary>
        private List<Bubble> bubbles = new List<Bubble>();

        [SerializeField] private ScrollRect  scrollview;
        [SerializeField] private Button      confirmButton;
        [SerializeField] private Button      nextBubbleButton;

        private WaitForEndOfFrame waitForEndOfFrame;

        [UsedImplicitly]
        void Update()
        {
            if (currentDialogueData == null) {
                return;
            }
            
            if (UnityEngine.Input.GetKeyDown(KeyCode.E))
            {
                ShowNextDialogueBubble();
            }
        }

        /// <summary>
        /// A bubble that is already listed is ignored, so finishing the same bubble twice does not
        /// duplicate it in the saved data.
        /// </summary>
        public void AddBubbleToDialogue(Bubble bubble) {
            if (!bubbles.Contains(bubble)) {
                bubbles.Add(bubble);
            }
        }

        public void RemoveBubbleFromDialogue(Bubble bubble) {
            bubbles.Remove(bubble);
        }

        /// <summary>
        /// Both adders wait one frame before creating the bubble and run their coroutine on
        /// Game.game, so the coroutine's life is tied to that object rather than to this one.
        /// </summary>
        public void AddPlayerBubble() { Game.game.StartCoroutine(DelayedAddPlayerBubble()); }
        private IEnumerator DelayedAddPlayerBubble() {
            yield return null;
            AddBubble(Bubble.BubbleType.Player);
        }
        
        public void AddOtherBubble() { Game.game.StartCoroutine(DelayedAddOtherBubble()); }
        private IEnumerator DelayedAddOtherBubble() {
            yield return null;
            AddBubble(Bubble.BubbleType.Other);
        }

        /// <summary>
        /// Takes the first pooled bubble of the given type or clones the template, appends it as
        /// the last child of this transform and opens it for typing. The scale reset undoes any
        /// scale change caused by reparenting. This method does not add the bubble to the bubbles
        /// list.
        /// </summary>
        private Bubble AddBubble(Bubble.BubbleType type) {
            Bubble bubble;
            if (type == Bubble.BubbleType.Player) {
                if (playerPool.Count > 0) {
                    bubble = playerPool[0];
                    playerPool.Remove(bubble);
                }
                else {
                    bubble = Instantiate(playerTemplate);
                }
            }
            else {
                if (otherPool.Count > 0) {
                    bubble = otherPool[0];
                    otherPool.Remove(bubble);
                }
                else {
                    bubble = Instantiate(otherTemplate);
                }
            }
            
            bubble.SetBubbleType(type);
            bubble.gameObject.SetActive(true);
            bubble.transform.SetParent(transform);
            bubble.transform.SetAsLastSibling();
            bubble.transform.localScale = Vector3.one;
            // SetDialogue must come before Edit, because Edit reads this dialogue's assets to
            // choose the icon.
            bubble.SetDialogue(this);
            bubble.Edit();

            ScrollToBottom();
            
            return bubble;
        }

        public void ScrollToBottom() {
            Game.game.StartCoroutine(ScrollToBottomRoutine());
        }
        /// <summary>
        /// Yields once before moving, so the position is set after the new bubble has joined the
        /// layout; a normalizedPosition of (0,0) is the bottom of the content.
        /// </summary>
        private IEnumerator ScrollToBottomRoutine() {
            yield return waitForEndOfFrame;
            scrollview.normalizedPosition = new Vector2(0, 0);
        }
        
        /// <summary>
        /// Hides and empties the bubble and returns it to the pool for its type, where any type
        /// other than Other goes to the player pool. The bubbles list is left unchanged.
        /// </summary>
        public void RemoveBubble(Bubble bubble) {
            bubble.gameObject.SetActive(false);
            bubble.ClearBubble();
            if (bubble.GetBubbleType() == Bubble.BubbleType.Other) {
                otherPool.Add(bubble);
            }
            else {
                playerPool.Add(bubble);
            }
        }

        /// <summary>
        /// Builds fresh DialogueData from the bubbles list in order, or sets null when the list is
        /// empty, so a dialogue with no bubbles is stored as no dialogue at all. Example: bubbles
        /// Other "Hi" and Player "Hello" give two entries in that order.
        /// </summary>
        public void Save()
        {
            if (bubbles.Count <= 0) {
                dialogueData = null;
            }
            else {
                dialogueData = new DialogueData();
                foreach(Bubble bubble in bubbles)
                {
                    DialogueBubbleData bubbleData = new DialogueBubbleData()
                    {
                        type = bubble.GetBubbleType(),
                        content = bubble.GetContent()
                    };

                    dialogueData.dialogueBubbleData.Add(bubbleData);
                }
            }

            // Any exception from storing the data on the other asset or from quick-saving is
            // caught and logged, so these two steps never throw to the caller.
            try {
                otherAsset.DialogueData = dialogueData;
                Game.game.saveGameController.QuickSave(false);
            }
            catch {
                Debug.LogError("No other asset specified, could not store dialogue data.");
            }
        }

        /// <summary>
        /// Rebuilds the view from saved data. Entries with empty content are skipped, and the
        /// rebuilt list is saved back, so those entries are dropped from storage.
        /// </summary>
        public void Restore(DialogueData data) {
            Clear();
            foreach (DialogueBubbleData bubbleData in data.dialogueBubbleData) {
                AddBubbleWithContent(bubbleData);
            }
            Save();
        }

        /// <summary>
        /// Returns null and adds nothing when the content is empty. AddBubble opens the bubble for
        /// typing, so EditOff closes it again before Setup writes the stored text into the label.
        /// </summary>
        public Bubble AddBubbleWithContent(DialogueBubbleData data) {
            Bubble bubble = null;
            if (!String.IsNullOrEmpty(data.content)) {
                bubble = AddBubble(data.type);
                bubble.EditOff();
                bubble.Setup(data);
                AddBubbleToDialogue(bubble);
            }
            
            return bubble;
        }
        
        /// <summary>
        /// Resets dialogueData to an empty, non-null instance, pools every listed bubble and ends
        /// any playback state; the data already stored on the other asset is untouched.
        /// </summary>
        public void Clear()
        {
            dialogueData = new DialogueData();
            foreach (Bubble bubble in new List<Bubble>(bubbles))
            {
                RemoveBubble(bubble);
            }
            bubbles.Clear();
            currentBubbleIndex = 0;
            currentDialogueData = null;
        }

        public void Quit() {
            dialogueCreator.Close();
        }
        
        // Dialogue System
        private int currentBubbleIndex = 0;
        private DialogueData currentDialogueData = null;

        /// <summary>
        /// Switches from gameplay to dialogue: any running dialogue is stopped first, the other
        /// character gets the player as its dialogue target, and the player's active controls stay
        /// stopped until StopDialogue restarts them.
        /// </summary>
        public void StartDialogue(X_Asset otherAsset) {
            StopDialogue();
            
            Game.game.gui.StartDialogue();
            
            this.otherAsset = otherAsset;
            playerAsset = Game.game.assets.currentPlayerAsset;

            X_CharacterAsset c_other = this.otherAsset as X_CharacterAsset;
            if (c_other)
            {
                c_other.Behavior.DialogueTarget = playerAsset;
            }
            
            playerAsset.assetControls[playerAsset.GetActiveControlsIndex()].StopControls();
            playerAsset.characterAsset?.HardResetAnimation();
            
            // Plays whatever data the other asset has stored, and the private overload marks it as
            // read.
            StartDialogue(otherAsset.DialogueData);

            // The notification block is keyed by this object's instance id, and StopDialogue
            // allows it again with the same id.
            ConditionHandler.DialogueNotification.Block(gameObject.GetInstanceID());
            otherAsset.dialogueNotification.label.gameObject.SetActive(true);
            otherAsset.dialogueNotification.GetNotification().gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Shows the first entry straight away, and the next button appears only when there is more
        /// than one entry. Example: with three entries, entry 0 is shown, the index is left at 1
        /// and the button is visible.
        /// </summary>
        private void StartDialogue(DialogueData data) {
            currentBubbleIndex = 0;

            currentDialogueData = data;
            currentDialogueData.HasDialogueBeenRead = true;

            ShowNextDialogueBubble();
            nextBubbleButton.gameObject.SetActive(data.dialogueBubbleData.Count > 1);

            ConditionHandler.DialogueNotification.Block(gameObject.GetInstanceID());
            
            otherAsset.dialogueNotification.label.text = otherAsset.name;
            otherAsset.dialogueNotification.label.gameObject.SetActive(true);
            otherAsset.dialogueNotification.GetNotification().gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the entry at currentBubbleIndex and advances the index; once past the last entry,
        /// the next call stops the dialogue. Example: with two entries, calls one and two show them
        /// and call three stops. An entry with empty content still uses up a call but shows
        /// nothing.
        /// </summary>
        public void ShowNextDialogueBubble()
        {
            if (currentDialogueData == null) {
                return;
            }
            
            if (currentBubbleIndex <= currentDialogueData.dialogueBubbleData.Count - 1)
            {
                AddBubbleWithContent(currentDialogueData.dialogueBubbleData[currentBubbleIndex]);
                currentBubbleIndex++;
            }
            else
            {
                StopDialogue();
            }
        }

        /// <summary>
        /// Does nothing unless a dialogue is playing. Clear returns the shown bubbles to their
        /// pools and resets the index and the data; the otherAsset reference is kept so its
        /// dialogue target and notification can still be reset below.
        /// </summary>
        public void StopDialogue() {
            if (currentDialogueData == null) {
                return;
            }
            
            Game.game.gui.StopDialogue();
            
            Clear();
            playerAsset = Game.game.assets.currentPlayerAsset;

            currentBubbleIndex = 0;
            currentDialogueData = null;
            
            X_CharacterAsset c_other = this.otherAsset as X_CharacterAsset;
            if (c_other)
            {
                c_other.Behavior.DialogueTarget = null;
            }
         
            // Restarts the controls of whichever player asset is current now, matching the
            // StopControls call in StartDialogue.
            playerAsset.assetControls[playerAsset.GetActiveControlsIndex()].StartControls();
            ConditionHandler.DialogueNotification.Allow(gameObject.GetInstanceID());
            otherAsset.dialogueNotification.label.gameObject.SetActive(false);
            otherAsset.dialogueNotification.GetNotification().gameObject.SetActive(true);
        }
    }
}
