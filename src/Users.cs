/*
 * Sends user-related POST requests through TalnovoWebRequest and ReturnDataCoroutine, both run on
 * the Game set by Initialization, which must be called first. SearchUser is a coroutine that the
 * caller drives, and its last yielded object is the parsed result. AddCoinzToUser and
 * AddPoinzToUser start their request on Game and return at once, without exposing the server's
 * reply.
 */
using System.Collections;
using UnityEngine;

public class Users : MonoBehaviour
{
    private Game game;

    public LocalUser localUser;

    public Users()
    {
    }

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public delegate void SearchUserCallback();

    public IEnumerator SearchUser(string keyword, SearchUserCallback searchUserCallback = null)
    {
        TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest(
            game,
            new PostWebRequestFormField[] {
                new PostWebRequestFormField("keyword", keyword),
            },
            Talnovo.Web.URLs.CreatorApiUrl + "/search-user"
        );

        ReturnDataCoroutine returnUserResultsRoutine = new ReturnDataCoroutine(game, talnovoWebRequest.PostRequestRoutine());

        yield return returnUserResultsRoutine.coroutine;

        // A null result yields null and ends the search without calling the callback.
        if (returnUserResultsRoutine.result == null)
        {
            yield return null;
            yield break;
        }

        // The notification count is reset to 0 as soon as any result arrives, even if the JSON
        // below fails to parse.
        CurrentUser.currentUser.notifications = 0;

        UserSearchResults userSearchResults = null;
        try
        {
            userSearchResults = JsonUtility.FromJson<UserSearchResults>((string)returnUserResultsRoutine.result);
            Debug.Log("[User Search]: " + returnUserResultsRoutine.result);
        }
        catch
        {
            Debug.LogWarning("Couldn't parse JSON.");
        }

        // The callback takes no arguments and runs before the results are yielded, so it cannot
        // read them from this call.
        if (searchUserCallback != null)
        {
            searchUserCallback();
        }

        // Yields null if parsing failed; the caller must take this final yielded value to get the
        // results.
        yield return userSearchResults;
    }

    public void AddCoinzToUser(string username, int amount)
    {
        game.StartCoroutine(AddToUserRoutine(username, "add_coinz_to_user", amount));
    }

    public void AddPoinzToUser(string username, int amount, CurrentUser.PoinzType poinzType)
    {
        game.StartCoroutine(AddToUserRoutine(username, "add_poinz_to_user", amount, poinzType));
    }

    // Coinz or Poinz
    private IEnumerator AddToUserRoutine(string username, string action, int amount, CurrentUser.PoinzType poinzType = CurrentUser.PoinzType.None)
    {
        Debug.Log(username);

        // Play maps to "poinz_play", None to an empty string, and every other type to
        // "poinz_build". Coinz calls use the None default.
        string poinzTypeName = "poinz_build";
        if (poinzType.Equals(CurrentUser.PoinzType.Play))
        {
            poinzTypeName = "poinz_play";
        }
        else if (poinzType.Equals(CurrentUser.PoinzType.None))
        {
            poinzTypeName = string.Empty;
        }

        TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest(
            game,
            new PostWebRequestFormField[] {
                new PostWebRequestFormField("username", username),
                new PostWebRequestFormField("action", action),
                new PostWebRequestFormField("amount", amount.ToString()),
                new PostWebRequestFormField("poinz_type", poinzTypeName),
            },
            Talnovo.Web.URLs.UsersUrl
        );

        ReturnDataCoroutine returnResultsRoutine = new ReturnDataCoroutine(game, talnovoWebRequest.PostRequestRoutine());

        yield return returnResultsRoutine.coroutine;

        if (returnResultsRoutine.result == null)
        {
            yield return null;
            yield break;
        }
    }
}

/// <summary>
/// Matches JSON such as {"results":["a","b"]} for JsonUtility.
/// </summary>
[System.Serializable]
public class UserSearchResults
{
    // Array of results
    public string[] results;
}
