using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// InfoOverlay is used to inform the player about remote content for each arena/scene.
/// They are not ment to inform about a deep-linking process but all for the ingame
/// play business. Given that we are conducting stats on how many players earn their
/// rewards & press each button, it's designed to be specific + informative.
/// </summary>
public class InfosOverlay : Popup {
	public NewUIImage icon;
	public Text title;
	public Text text;

	public Text button;
	string buttonMethod;

	public Sprite[] defaultIcons;


	public override void Initialization(Game game) {
		base.Initialization(game);
	}
	
	/// <summary>
	/// The default method to call this overlay to show up.
	/// </summary>
	/// <param name="icon">Main icon that represents images on this screen. Scenes? Portal? etc.</param>
	/// <param name="title">Title of the infos to display.</param>
	/// <param name="text">Text of the infos to display.</param>
	/// <param name="buttonText">Basically the button's action (e.g. "Take One") - optional.</param>
	/// <param name="buttonMethod">If available, the identifier of the action the button should activate upon being pressed. - optional</param>
	public void ShowInfosOverlay(Sprite icon, string title, string text, string buttonText="", string buttonMethod="") {
		// Clears earlier content so a call without a button does not keep the last action.
		Reset();
		
		SetIcon(icon);
		SetText(text);
		SetTitle(title);
		// An empty buttonMethod disables the button text whatever buttonText holds.
		SetButton(buttonText, buttonMethod);

		ShowPopup();
	}
	
	/// <summary>
	/// Specific method to overlay for collection items with the slug used for identification.
	/// </summary>
	/// <param name="icon">Main icon that represents images on this screen. Scenes? Portal? etc.</param>
	/// <param name="title">Title of the infos to display.</param>
	/// <param name="text">Text of the infos to display.</param>
	/// <param name="buttonText">Basically the button's action (e.g. "Take One") - optional.</param>
	/// <param name="buttonMethod">If available, the identifier of the action the button should activate upon being pressed. - optional</param>
	public void ShowItemInfoOverlay(Sprite icon, string title, string text, string buttonText="", string buttonMethod="", string slug="") {
		// The slug is accepted but not passed on, so this behaves exactly like ShowInfosOverlay.
		ShowInfosOverlay(icon, title, text, buttonText, buttonMethod);
	}

	public void SetIcon(Sprite sprite) {
		icon.image.sprite = sprite;
	}
	
	public void SetTitle(string title) {
		this.title.text = LocalizationManager.instance.GetLocalizedValue(title);
	}
	
	public void SetText(string text) {
		this.text.text = LocalizationManager.instance.GetLocalizedValue(text);
	}

	public void SetButton(string buttonText, string buttonMethod) {
		// No method means nothing to run, so the label stays hidden and the stored method stays as
		// Reset left it.
		if (string.IsNullOrEmpty(buttonMethod)) {
			button.enabled = false;
			return;
		}

		button.enabled = true;
		this.button.text = LocalizationManager.instance.GetLocalizedValue(buttonText);
		this.buttonMethod = buttonMethod;
	}

	/// <summary>
	/// Runs before every show; the button's enabled state is left for SetButton to decide.
	/// </summary>
	public void Reset() {
		icon.image.sprite = null;
		title.text = string.Empty;
		text.text = string.Empty;
		button.text = string.Empty;
		buttonMethod = string.Empty;
	}

	
	
	
	// EVENTS

	public void PressedClose() {
		FadeOut(0f);
	}
	
	public void PressedButton() {
		// Unknown or empty method names fall through and only close the popup.
		switch (buttonMethod) {
			case "wipeAssets": 
				// Removes every asset in the scene.
				game.assets.RemoveAllAssets(false, true);
				break;
			
			case "goToCommunity":
				Application.OpenURL("https://discord.gg/7bQjujJ");
				break;
		}
		
		FadeOut(0f);
	}
	
}
