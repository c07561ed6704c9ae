/*
 * Creates one button for each faction except None, coloured from the serialized teamColors array,
 * and lights the button for the selected faction asset's faction. Buttons are reused through a
 * pool across calls, and PoolAllTeamButtons removes them from both lists before the next rebuild.
 * Clicking a button calls SetTeam, which writes that faction to the selected asset if it is a
 * faction asset and moves the highlight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.UI
{
    public class MenuTeam : MonoBehaviour
    {
        [SerializeField] private FactionButton teamButtonTemplate = null;
        [SerializeField] private FractionColor[] teamColors = null;

        /// <summary>
        /// Buttons that take part in the single-highlight logic; in this class they are the same
        /// team buttons.
        /// </summary>
        private List<FactionButton> factionButtons = new List<FactionButton>();
        private List<FactionButton> teamButtons = new List<FactionButton>();
        private List<FactionButton> teamButtonsPool = new List<FactionButton>();

        private FactionButton GetTeamButtonFromPool()
        {
            if (teamButtonsPool.Count > 0)
            {
                FactionButton button = teamButtonsPool[0];
                teamButtonsPool.Remove(button);
                return button;
            }

            return null;
        }

        public void SetTeam(FactionButton factionButton)
        {
            X_FractionAsset fractionAsset =
                Game.game.controls.selectAndDrag.GetSelectedAsset() as X_FractionAsset;
            if (fractionAsset)
            {
                // The selection circle is refreshed before the new faction is applied.
                fractionAsset.UpdateSelectionCircle();
                fractionAsset.SetCustomFaction(factionButton.Fraction);
            }

            UpdateButtonsStates(factionButton);
        }

        private void UpdateButtonsStates(FactionButton factionButton)
        {
            foreach (var button in factionButtons)
            {
                button.Off();
            }

            factionButton.On();
        }

        private void PoolAllTeamButtons()
        {
            foreach (var button in teamButtons)
            {
                teamButtonsPool.Add(button);
                button.gameObject.SetActive(false);
                // Removed here as well, so the highlight loop never reaches hidden pooled buttons.
                factionButtons.Remove(button);
            }
            teamButtons.Clear();
        }

        public void UpdateMenu()
        {
            PoolAllTeamButtons();
            
            // Loops over the enum by index, casting each count value from 0 upward to a Fraction.
            for (int i = 0; i < Enum.GetValues(typeof(Fraction)).Length; i++)
            {
                // Skip none fraction
                Fraction current = (Fraction) i;
                if (current == Fraction.None) continue;

                FactionButton button = GetTeamButtonFromPool();

                if (button == null)
                {
                    button = Instantiate(teamButtonTemplate);
                    button.transform.SetParent(teamButtonTemplate.transform.parent);
                }
                
                button.transform.localScale = Vector3.one;
                button.gameObject.SetActive(true);
                
                button.Fraction = current;
                // Buttons without a colour field are still listed, just left uncoloured.
                if (button.colorField != null)
                    button.colorField.color = GetTeamColor((int) current).color;
                
                teamButtons.Add(button);
                factionButtons.Add(button);
            }

            foreach (var factionButton in factionButtons)
            {
                // The selected asset must be a faction asset here, since a direct cast is used
                // rather than "as".
                if (factionButton.Fraction == ((X_FractionAsset) Game.game.controls.selectAndDrag.GetSelectedAsset()).Fraction)
                {
                    UpdateButtonsStates(factionButton);
                    break;
                }
            }
        }

        /// <summary>
        /// The index is clamped into range. With three colours, index 5 gives the colour at 2 and
        /// index -1 gives the colour at 0.
        /// </summary>
        public FractionColor GetTeamColor(int index)
        {
            return teamColors[Mathf.Clamp(index, 0, teamColors.Length - 1)];
        }
    }
}
