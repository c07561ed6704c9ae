/*
 * Handles a deep link string by cutting off the scheme and "://", splitting the rest on
 * underscores into an action, a category and a value, and dispatching on the first two. Opening a
 * game shows the game details overlay for that value, and joining only logs. Any exception during
 * parsing or dispatch is caught and logged.
 */
using Talnovo.Creator.UI;
using System;
using UnityEngine;

public class UnityDeeplinks : MonoBehaviour
{
    public const string ACTION_OPEN = "open";
    public const string ACTION_JOIN = "join";
    public const string ACTION_OPEN_CATEGORY_GAME = "game";
    public const string ACTION_OPEN_CATEGORY_USER = "user";
    public const string ACTION_OPEN_CATEGORY_CHANNEL = "channel";
    public const string ACTION_OPEN_CATEGORY_TEMPLATE = "template";
    public const string ACTION_OPEN_CATEGORY_PROFILE = "profile";
    public const string ACTION_JOIN_CATEGORY_GAME = "game";
    public const string ACTION_JOIN_CATEGORY_ROOM = "room";

    /// <summary>
    /// Only the length of this value is used, to skip the scheme and "://", and the link is never
    /// checked to actually start with it.
    /// </summary>
    public string deeplinkPrefix = "talnovo";

    void Start()
    {
    }

    public void onDeeplink(string deeplink)
    {
        Debug.Log("deep link: " + deeplink);
        try
        {
            // talnovo://open_game_123_games/details
            string[] directions = deeplink.Substring(deeplinkPrefix.Length + 3).Split('_');
            // A link with fewer than three segments throws here, and so does one shorter than the
            // prefix plus three; the catch below handles both.
            string action = directions[0];
            string actionCategory = directions[1];
            string actionValue = directions[2];
            switch (action)
            {
                case ACTION_OPEN:
                    switch (actionCategory)
                    {
                        case ACTION_OPEN_CATEGORY_GAME:
                            // If the game, its creator UI or the overlay is null, this case does
                            // nothing.
                            GameDetailsOverlay gameDetailsOverlay = Game.game?.GetCreatorUI()?.GetGameDetailsOverlay();
                            if (gameDetailsOverlay != null)
                            {
                                gameDetailsOverlay.gameObject.SetActive(true);
                                gameDetailsOverlay.Open(actionValue);
                            }        
                            break;
                        case ACTION_OPEN_CATEGORY_USER:
                            break;
                        case ACTION_OPEN_CATEGORY_CHANNEL:
                            break;
                        case ACTION_OPEN_CATEGORY_TEMPLATE:
                            break;
                        case ACTION_OPEN_CATEGORY_PROFILE:
                            break;
                    }
                    break;
                case ACTION_JOIN:
                    switch (actionCategory)
                    {
                        case ACTION_JOIN_CATEGORY_GAME:
                            Debug.Log("TODO: join a random room in the game with game id: " + actionValue);
                            break;
                        case ACTION_JOIN_CATEGORY_ROOM:
                            Debug.Log("TODO: join the room with room hash: " + actionValue);
                            break;
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            // Only the message is logged, and the link is dropped.
            Debug.LogError(e.Message);
        }
    }
}
