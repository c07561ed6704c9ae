/*
 * Builds one button for each control set on the selected asset, reusing hidden buttons from a pool
 * before creating new ones from a template. It lights the button whose controls match the asset's
 * active controls, and it syncs the playable toggle for faction assets. Buttons found as children
 * in Awake join the active list, so the first rebuild moves them into the pool. Clicking a button
 * calls SetControls, and changing the toggle calls IsPlayable, which ends by rebuilding the button
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.UI
{
    public class MenuControls : MonoBehaviour
    {
        [SerializeField] private TalnovoToggle isPlayableButton = null;
        [SerializeField] private ControlsButton controlsButtonTemplate = null;

        private List<ControlsButton> controlsButtons = new List<ControlsButton>();
        private List<ControlsButton> controlsButtonsPool = new List<ControlsButton>();

        private void Awake()
        {
            // Includes inactive children, so template-made buttons that are already hidden are
            // collected too.
            var existingButtons = GetComponentsInChildren<ControlsButton>(true);
            foreach (var button in existingButtons)
            {
                controlsButtons.Add(button);
            }
        }

        private void PoolButton(ControlsButton controlsButton)
        {
            controlsButtons.Remove(controlsButton);
            controlsButtonsPool.Add(controlsButton);
            controlsButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Every active button goes back to the pool hidden, and controlsButtons is then empty and
        /// ready for a full rebuild.
        /// </summary>
        private void PoolAllButtons()
        {
            foreach (var button in controlsButtons)
            {
                controlsButtonsPool.Add(button);
                button.gameObject.SetActive(false);
            }
            controlsButtons.Clear();
        }

        /// <summary>
        /// Takes the oldest pooled button first; null tells the caller to instantiate a new one.
        /// </summary>
        private ControlsButton GetButtonFromPool()
        {
            if (controlsButtonsPool.Count > 0)
            {
                ControlsButton button = controlsButtonsPool[0];
                controlsButtonsPool.Remove(button);
                return button;
            }

            return null;
        }

        /// <summary>
        /// Example: an asset with three control sets and two pooled buttons reuses both and
        /// instantiates a third beside the template.
        /// </summary>
        private void UpdateButtonsMenu()
        {
            PoolAllButtons();
            
            foreach (var control in Game.game.controls.selectAndDrag.GetSelectedAsset().assetControls)
            {
                ControlsButton button = GetButtonFromPool();
                
                if (button == null)
                {
                    button = Instantiate(controlsButtonTemplate);
                    // Parented next to the template so it appears in the same layout group.
                    button.transform.SetParent(controlsButtonTemplate.transform.parent);
                }
                
                // Reset to one, because reparenting a UI element can leave a scale other than one.
                button.transform.localScale = Vector3.one;
                button.gameObject.SetActive(true);
                
                controlsButtons.Add(button);
                    
                button.controls = control;
                button.label.text = control.name;
            }
            
            // Only the first button whose controls equal the active ones is lit. If none match,
            // the buttons keep whatever lit state they had before.
            foreach (var controlsButton in controlsButtons)
            {
	            if (controlsButton.controls ==
	                Game.game.controls.selectAndDrag.GetSelectedAsset().activeControls)
	            {
		            UpdateButtonsState(controlsButton);
		            break;
	            }
            }
        }
        
        public void UpdateMenu()
        {
            X_Asset selectedAsset = Game.game?.controls.selectAndDrag.GetSelectedAsset();
            // Nothing is rebuilt without a running game and a selection.
            if (Game.game != null && selectedAsset != null)
            {
                UpdateButtonsMenu();

                X_FractionAsset fractionAsset = selectedAsset as X_FractionAsset;
                if (fractionAsset && fractionAsset.isPlayable)
                {
                    isPlayableButton.On();
                }
                else
                {
                    isPlayableButton.Off();
                }
            }
        }

        /// <summary>
        /// Turns every listed button off and then lights only the given one.
        /// </summary>
        private void UpdateButtonsState(ControlsButton controlsButton)
        {
            foreach (var button in controlsButtons)
            {
                button.Off();
            }

            controlsButton.On();
        }
        
        public void SetControls(ControlsButton controlsButton)
        {
	        UpdateButtonsState(controlsButton);
            // The highlight is changed before the asset's active controls are switched.
            Game.game.controls.selectAndDrag.GetSelectedAsset().SetActiveControls(controlsButton.controls);
        }

        public void IsPlayable(bool onOff)
        {
            X_Asset selectedAsset = Game.game?.controls.selectAndDrag.GetSelectedAsset();
            if (selectedAsset == null) return;
            
            X_FractionAsset fractionAsset = selectedAsset as X_FractionAsset;
            if (!fractionAsset) return;

            // Work is done only when the state changes or playable is being turned off. Turning on
            // an asset that is already playable just refreshes its selection circle.
            if (!fractionAsset.isPlayable || !onOff)
            {
                if (onOff)
                {
                    // The asset is assigned to the master editor before it is marked playable.
                    PhotonPlayers.AssignAssetToMasterEditor(fractionAsset);
                }
                Game.game.assets.SetPlayable(fractionAsset, onOff);
            }
            else
            {
                fractionAsset.UpdateSelectionCircle();
            }
            
            UpdateButtonsMenu();
        }

        private IEnumerator IsPlayableButtonOnDelay()
        {
            yield return null;
            isPlayableButton.On();
        }
    }
}
