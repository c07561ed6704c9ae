/*
 * Text element whose content is fetched from a URL. Initialization must supply the Game first,
 * because the download coroutine runs on it. LoadRemoteText stops any earlier download so only the
 * latest URL's text is shown, and it returns itself for chaining.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RemoteText : NewUIText
{
    private Game game;

    public delegate void _Callback();

    public _Callback _callback;
    Coroutine loadRemoteTextRoutine;

    [System.Serializable]
    private class StringWrapper
    {
        public string value;
    }

    public RemoteText() { }

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public RemoteText LoadRemoteText(string url)
    {
        if (loadRemoteTextRoutine != null)
        {
            game.StopCoroutine(loadRemoteTextRoutine);
        }

        loadRemoteTextRoutine = game.StartCoroutine(LoadRemoteTextRoutine(url));

        return this;
    }

    private IEnumerator LoadRemoteTextRoutine(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            string serializedResult = null;
            try
            {
                // The body is wrapped as {"value": body}, so the server must send a JSON string
                // literal; for example, "Hi" becomes Hi. If parsing fails, the routine logs and
                // exits without setting text or calling back.
                serializedResult = JsonUtility.FromJson<StringWrapper>("{\"value\":" + www.text + "}").value;
            }
            catch
            {
                Debug.LogWarning("Invalid JSON value: " + www.text);
                yield break;
            }

            SetText(serializedResult);

            if (_callback != null)
            {
                _callback();
            }
        }
        else
        {
            Debug.Log(www.error);
        }

        www.Dispose();
        www = null;
    }
}
