/*
 * Lists every loaded style as a coloured button and lights the button for the current style.
 * Buttons come from a pool and are returned to it hidden and switched off on each rebuild.
 * Clicking a button applies the style by slug and moves the highlight to that button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class MenuStyles : MonoBehaviour
    {
	    [SerializeField] private StyleButton styleButtonPrefab = null;

	    private List<StyleButton> styleButtons = new List<StyleButton>();
	    private List<StyleButton> styleButtonsPool = new List<StyleButton>();
	    
        private StyleButton GetStyleButtonFromPool()
        {
	        if (styleButtonsPool.Count > 0)
	        {
		        StyleButton styleButton = styleButtonsPool[0];
		        styleButtonsPool.Remove(styleButton);
		        return styleButton;
	        }

	        // A new button goes under the prefab's parent, so the pooled and fresh buttons share
	        // one layout.
	        StyleButton button = Instantiate(styleButtonPrefab);
	        button.transform.parent = styleButtonPrefab.transform.parent;
	        button.transform.localScale = Vector3.one;
	        button.gameObject.SetActive(true);
	        return button;
        }

        private void ResetAndRemoveAllStyleButtons()
        {
	        foreach (var styleButton in styleButtons)
	        {
		        styleButtonsPool.Add(styleButton);
		        styleButton.gameObject.SetActive(false);
		        // Switched off on the way into the pool, so reused buttons start unlit.
		        styleButton.Off();
	        }
	        styleButtons.Clear();
        }

        private void UpdateButtonsStates(StyleButton styleButton)
        {
	        foreach (var button in styleButtons)
	        {
		        button.Off();
	        }
	        styleButton.On();
        }

        public void UpdateMenu()
        {
			ResetAndRemoveAllStyleButtons();
	        
            foreach (var style in Game.game.assets.GetLoadedStyles())
            {
				StyleButton styleButton = GetStyleButtonFromPool();
				
				styleButton.style = style;
				styleButton.icon.color = style.mainColor;
				styleButton.gameObject.SetActive(true);
				
	            // UpdateButtonsStates only reaches buttons already added, so buttons added after
	            // this one stay unlit from their reset.
	            if (styleButton.style == Game.game.assets.styleAsset)
	            {
		            UpdateButtonsStates(styleButton);
	            }
				
				styleButtons.Add(styleButton);
            }
        }

        public void SetStyle(StyleButton styleButton)
        {
            Game.game.assets.SetStyle(styleButton.style.slug);
            UpdateButtonsStates(styleButton);
        }

        public void DeselectAsset()
        {
            // Passing null clears the current selection.
            Game.game.controls.selectAndDrag.SelectAsset(null);
        }
    }
}
