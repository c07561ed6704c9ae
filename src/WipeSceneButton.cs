/*
 * Asks for confirmation before wiping the scene. Confirming removes all assets, hides the in-game
 * menu and clears the confirm listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class WipeSceneButton : TriggerAlertButton
{
	public InGameMenu inGameMenu;

	protected override void Awake()
	{
		base.Awake();

		button.onClick.AddListener(delegate { Pressed(); }); 
	}

	public void Pressed()
	{
		alert.confirmButton.onClick.AddListener((delegate ()
		{
			print("____1");
			game.assets.RemoveAllAssets(true);
			inGameMenu.gameObject.SetActive(false);
			// Clearing the listeners here stops repeated presses from stacking extra handlers.
			alert.Reset().confirmButton.onClick.RemoveAllListeners();
			alert.FadeOut(0f);
			button.interactable = true;
		}));
	}
}
