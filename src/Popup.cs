/*
 * Base panel for popups that keeps the Game reference; on phones, initialization stretches the
 * anchors so the popup fills its parent.
 */
using UnityEngine;

public class Popup : Panel
{
    protected Game game;

    public virtual void Initialization(Game game)
    {
        this.game = game;

        if (game.IsPhone())
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
        }
    }

    public void ShowPopup()
    {
        FadeIn();
    }

    public void HidePopup()
    {
        Hide();
    }
}
