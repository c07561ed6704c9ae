/*
 * A popup that shows an icon, a localized title and text, and an optional action button whose
 * string key picks one of a few game actions. ShowInfoOverlay first clears every field through
 * Reset, then fills the fields and shows the popup. PressedButton runs the action that matches the
 * stored key and then fades the overlay out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Talnovo.UI.Localization;

public class InfoOverlay : Popup {

	public string helpTitle { get; set; }
	public string helpText { get; set; }

    public NewUIImage icon;
    public Text title;
    public Text text;
    public Text button;
    public Sprite helpImage;

    private string buttonMethod;

    public override void Initialization(Game game) {

		base.Initialization (game);

		// After base setup, the text already in the labels is copied into helpText and helpTitle.
		helpText = text.text;
		helpTitle = title.text;
	}

	public void ShowInfoOverlay(Sprite icon, string title, string text, string buttonText = "", string buttonMethod = "") {
        Reset();
        SetIcon(icon);
        SetText(text);
        SetTitle(title);
        SetButton(buttonText, buttonMethod);
        ShowPopup();
    }

    public void ShowItemInfoOverlay(Sprite icon, string title, string text, string buttonText = "", string buttonMethod = "", string slug = "") {
        ShowInfoOverlay(icon, title, text, buttonText, buttonMethod);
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
        // With an empty key, which is the default, the button label is disabled, buttonText is
        // ignored and buttonMethod stays empty as Reset left it. A null key does not equal
        // string.Empty, so it enables the button.
        if (buttonMethod == string.Empty) {
            button.enabled = false;
            return;
        }
        button.enabled = true;
        this.button.text = LocalizationManager.instance.GetLocalizedValue(buttonText);
        this.buttonMethod = buttonMethod;
    }

    public void Reset() {
        icon.image.sprite = null;
        title.text = string.Empty;
        text.text = string.Empty;
        button.text = string.Empty;
        buttonMethod = string.Empty;
    }

    public void PressedClose() {
        FadeOut(0f);
    }

    public void PressedButton() {

        // Keys are compared exactly, so an empty or unmatched key runs no action and only fades
        // the overlay out.
        if (buttonMethod == "wipeAssets") {
            game.assets.RemoveAllAssets(false);
        }
        if (buttonMethod == "playGame") {
            game.gui.guiEditor.editorButtons.handlerButtons.editorPlayButton.OnClick();
        }
        if (buttonMethod == "blueprintDone") {
            game.gui.GoToBuildTab();
        }

        

        FadeOut(0f);
    }
}
