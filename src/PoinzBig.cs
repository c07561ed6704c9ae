using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Big score label in the middle of the screen: it fades in, stays a second and fades out. While
/// it shows, the overlay ignores further big points.
/// </summary>
public class PoinzBig : NewUICanvasGroup
{
    Game game;

    public Text amount;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public PoinzBig DoPoinzBig(int amount)
    {
        // Signs and colours as in PoinzSmall.
        if (amount > 0)
        {
            this.amount.color = Color.white;
            this.amount.text = "+" + Mathf.Abs(amount);
        }
        else
        {
            this.amount.color = Color.red;
            this.amount.text = "-" + Mathf.Abs(amount);
        }

        game.StartCoroutine(DoPoinzBigRoutine());
        return this;
    }

    IEnumerator DoPoinzBigRoutine()
    {
        game.gui.getPoinzOverlay.showingPoinzBig = true;
        FadeIn(1);

        yield return new WaitForSeconds(1);

        FadeOut(0);
        game.gui.getPoinzOverlay.showingPoinzBig = false;
    }
}
