/*
 * Tip box that shows localized text, with the portrait camera shown and hidden together with it.
 * Text and the next-button label are passed as keys to LocalizationManager, and an empty key hides
 * the matching element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Talnovo.UI.Localization;

public class TippBox : MonoBehaviour
{
    private Game game;

    public Text text;
    public Transform next;

    public void Initialization(Game game)
    {
        this.game = game;

        // DisplayHide reads game, so game is assigned first.
        DisplayHide(false);
    }

    public void SetNextButton(string text)
    {
        if (text != string.Empty)
        {
            next.GetComponentInChildren<Text>().text = LocalizationManager.instance.GetLocalizedValue(text);
            next.gameObject.SetActive(true);
        }
        else
        {
            next.gameObject.SetActive(false);
        }
    }

    public void Pressed()
    {
        if (game.assets.blueprintAsset)
        {
            // Asks the loaded blueprint asset for its "clickNext" hook, and does nothing when no
            // blueprint is loaded.
            game.assets.blueprintAsset.GetHook("clickNext");
        }
    }

    public void DisplayHide(bool onOff)
    {
        gameObject.SetActive(onOff);
        game.controls.cameras.portraitCamera.gameObject.SetActive(onOff);
    }

    public void SetAndShowText(string setText)
    {
        if (setText == string.Empty)
        {
            DisplayHide(false);
        }
        else { 
            text.text = LocalizationManager.instance.GetLocalizedValue(setText);

            DisplayHide(true);

            // Started on game because QuickReset deactivates this object, and coroutines on a
            // deactivated object stop.
            game.StartCoroutine(QuickReset());
        }
    }

    /// <summary>
    /// Hides the box for 0.2 seconds and then shows it again, giving a short blink when new text
    /// appears.
    /// </summary>
    IEnumerator QuickReset()
    {
        DisplayHide(false);

        yield return new WaitForSeconds(0.2f);

        DisplayHide(true);
    }

    // eof
}
