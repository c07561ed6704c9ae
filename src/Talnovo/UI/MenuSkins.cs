/*
 * Shows one coloured button for each skin of the selected asset and lights the one for the asset's
 * active skin. Buttons are never destroyed: skinsButtons holds every button ever created, and
 * UpdateMenu first hides all of them and puts them in a pool. CreateSkinsButton then takes buttons
 * from that pool in order and only instantiates a new one when the pool is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class MenuSkins : MonoBehaviour
    {
        [SerializeField] private SkinsButton skinsButton = null;
        
        public List<SkinsButton> skinsButtons = new List<SkinsButton>();
        private List<SkinsButton> skinsButtonsPool = new List<SkinsButton>();

        public void UpdateMenu()
        {
            // The serialized button acts only as the template to clone, so it stays hidden.
            skinsButton.gameObject.SetActive(false);
            // The pool is rebuilt from scratch each time, so a button can never be in it twice.
            skinsButtonsPool.Clear();
            
            foreach (var button in skinsButtons)
            {
                button.gameObject.SetActive(false);
                skinsButtonsPool.Add(button);
            }
            
            foreach (var skin in Game.game.controls.selectAndDrag.GetSelectedAsset().assetSkins)
            {
                CreateSkinsButton(skin);
            }
            
            foreach (var button in skinsButtons)
            {
                // Calling SetSkin here applies the active skin to the asset again, as well as
                // lighting its button.
                if (Game.game.controls.selectAndDrag.GetSelectedAsset().activeSkin == button.skin)
                {
                    SetSkin(button);
                }
            }
        }

        public void SetSkin(SkinsButton skinsButton)
        {
            foreach (var button in skinsButtons)
            {
                button.Off();
            }

            skinsButton.On();
            Game.game.controls.selectAndDrag.GetSelectedAsset().ApplySkin(skinsButton.skin);
        }

        private void CreateSkinsButton(Skin skin)
        {
            SkinsButton button;
            
            if (skinsButtonsPool.Count > 0)
            {
                button = skinsButtonsPool[0];
                skinsButtonsPool.Remove(button);
            }
            else
            {
                button = Instantiate(skinsButton, skinsButton.transform.parent);
                // Only new clones are added, because reused buttons are already in the list.
                skinsButtons.Add(button);
            }
            
            button.gameObject.SetActive(true);
            button.SetColor(skin.color);
            button.skin = skin;
        }
    }
}
