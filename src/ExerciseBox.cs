using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Talnovo.UI.Localization;

/// <summary>
/// Tutorial box for an exercise: a localized text with the icon of the gesture or asset the step
/// asks for. handIcons holds the gesture icons.
/// </summary>
public class ExerciseBox : MonoBehaviour
{
    private Game game;

    public Text text;
    public Image icon;
    public Sprite[] handIcons;

    public void Initialization(Game game)
    {
        this.game = game;

        DisplayHide(false);
    }

    public void DisplayHide(bool onOff)
    {
        gameObject.SetActive(onOff);
    }

    /// <summary>
    /// With quickReset the box is hidden for 0.2 s and shown again, as TippBox does, so a new
    /// exercise visibly reappears.
    /// </summary>
    public void SetAndShowTextAndIcon(string setText, Sprite setIcon, bool quickReset)
    {
        text.text = LocalizationManager.instance.GetLocalizedValue(setText);
        icon.sprite = setIcon;

        DisplayHide(true);

        if (quickReset)
        {
            game.StartCoroutine(QuickReset());
        }
    }

    IEnumerator QuickReset()
    {
        DisplayHide(false);

        yield return new WaitForSeconds(0.2f);

        DisplayHide(true);
    }
}
