/*
 * Pressing the button adds a handler to the inherited alert's confirm button; confirming logs,
 * then closes the in-game menu and the alert at once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveInvisibleItemsButton : TriggerAlertButton {

	public InGameMenu inGameMenu;

	protected override void Awake() {
		base.Awake();

		button.onClick.AddListener(() => { Pressed(); });
	}

	public void Pressed() {
		alert.confirmButton.onClick.AddListener(() => {
			Debug.Log("Remove invisible items!");
			inGameMenu.FadeOut(0f);
			// Removing every confirm listener stops this handler from firing on later confirms.
			alert.Reset().confirmButton.onClick.RemoveAllListeners();
			alert.FadeOut(0f);
			button.interactable = true;
		});
	}
}
