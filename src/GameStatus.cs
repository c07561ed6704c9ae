using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the screens that show how a round went; Gui calls ShowStatus before it shows the
/// screen and then writes the score into scoreText.
/// </summary>
public class GameStatus : Panel
{
    protected Game game;

    public Text scoreText;

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Subclasses fill in what their screen shows; the base has nothing to add.
    /// </summary>
    public virtual void ShowStatus()
    {
    }
}
