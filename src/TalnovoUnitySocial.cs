/*
 * Keeps the Game reference and defines logging handlers for a social service's events:
 * initialization result, pause and resume requests, claimed rewards and started challenges. The
 * handlers only write to the log, so no coins are granted here.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalnovoUnitySocial : MonoBehaviour
{
    private Game game;

    public TalnovoUnitySocial()
    {
    }

    public void Initialization(Game game)
    {
        this.game = game;
    }

    private void HandleInitialized(bool success)
    {
        Debug.Log("Unity Social Initialized, success: " + success);
    }

    private void HandleGameShouldPause()
    {
        Debug.Log("Game will pause");
    }

    private void HandleGameShouldResume()
    {
        Debug.Log("Game will resume");
    }

    private void HandleRewardClaimed(System.Collections.Generic.Dictionary<string, object> metadata)
    {
        Debug.Log("Got reward(s)!");

        foreach (System.Collections.Generic.KeyValuePair<string, object> pair in metadata)
        {
            Debug.Log("Reward: " + pair.Key + " - " + pair.Value + "!");

            // Convert.ToInt32 turns a null value into 0 and throws on a value that is not numeric;
            // for example, "25" gives 25 but "abc" throws FormatException.
            if (pair.Key == "Prizes")
            {
                Debug.Log("Player should be awarded " + System.Convert.ToInt32(pair.Value) + "coins here!");
            }
        }
    }

    private void HandleChallengeStarted(System.Collections.Generic.Dictionary<string, object> challenge, System.Collections.Generic.Dictionary<string, object> metadata)
    {
        Debug.Log("Got a challenge!");

        // Both dictionaries are logged in full, challenge entries first; a null dictionary would
        // throw in foreach.
        foreach (System.Collections.Generic.KeyValuePair<string, object> pair in challenge)
        {
            Debug.Log("Challenge: " + pair.Key + " - " + pair.Value + "!");
        }

        foreach (System.Collections.Generic.KeyValuePair<string, object> pair in metadata)
        {
            Debug.Log("ChallengeInfo: " + pair.Key + " - " + pair.Value + "!");
        }
    }
}
