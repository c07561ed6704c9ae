/*
 * Keeps a group of behaviour buttons in step with the selected character's custom AI behaviour.
 * Clicking a button sets that behaviour, or clears it if the button was already on, so at most one
 * button stays lit. Each change is followed by UpdateButtonStates, which lights whichever button
 * matches the stored behaviour.
 */
using System.Collections.Generic;
using Talnovo.Ai;
using UnityEngine;

namespace Talnovo.UI
{
    public class MenuBehaviours : MonoBehaviour
    {
        public List<BehaviourButton> behaviourButtons = new List<BehaviourButton>();

        public void UpdateMenu()
        {
            UpdateButtonStates();
        }

        public void Save()
        {
            Game.game.saveGameController.QuickSave(true);
        }

        private void UpdateButtonStates()
        {
            X_CharacterAsset selectedAsset = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;
            // Non-character or missing selections leave every button as it is.
            if (!selectedAsset) return;

            foreach (var behaviourButton in behaviourButtons)
            {
	            if (behaviourButton.behaviour == selectedAsset.CustomAiBehavior)
		            behaviourButton.On();
	            else
					behaviourButton.Off();
            }
        }

        /// <summary>
        /// Each other button's UnsetBehaviour call clears the asset's behaviour to null. The
        /// clicked button then either stays cleared, when it was already on, or writes its own
        /// behaviour. Example: with B on, clicking A clears B's value and stores A's; clicking A
        /// again leaves null.
        /// </summary>
        public void SetBehaviour(BehaviourButton behaviourButton)
        {
            foreach (var button in behaviourButtons)
            {
                if (button == behaviourButton) continue;
                
                UnsetBehaviour(button);
                button.Off();
            }

            if (behaviourButton.IsOn())
            {
                UnsetBehaviour(behaviourButton);
                behaviourButton.Off();
            }
            else
            {
                X_CharacterAsset selectedAsset = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;
                if (!selectedAsset) return;
                
                behaviourButton.On();
                selectedAsset.CustomAiBehavior = behaviourButton.behaviour;
                behaviourButton.On();
            }

            // Rebuilds the lit state from the asset, so the buttons match what was actually
            // stored.
            UpdateButtonStates();
        }

        public void UnsetBehaviour(BehaviourButton behaviourButton)
        {
            X_CharacterAsset selectedAsset = Game.game.controls.selectAndDrag.GetSelectedAsset() as X_CharacterAsset;
            if (!selectedAsset) return;
            
            selectedAsset.CustomAiBehavior = null;
        }
    }
}
