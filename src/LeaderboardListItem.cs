/*
 * One leaderboard row: Initialization stores the game and then sets the position and name, and
 * each setter keeps its value and writes it to its Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardListItem : MonoBehaviour
{
    Game game;
    int position;
    /// <summary>
    /// This field hides the inherited Object.name, so inside this class name means the row's name,
    /// not the GameObject's.
    /// </summary>
    string name;

    public Text positionLabel;
    public Text nameLabel;

    public void Initialization(Game game, int position, string name)
    {
        this.game = game;
        SetPosition(position);
        SetName(name);
    }

    public void SetPosition(int position)
    {
        this.position = position;
        positionLabel.text = position.ToString();
    }

    public void SetName(string name)
    {
        this.name = name;
        nameLabel.text = name;
    }
}
