// Stand-in for the UniWebView plugin (2.x API): this player has no web view. It holds the address,
// insets and visibility; Load records the address and reports the load as failed; scripts run nowhere.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    internal const string NoWebView = "no web view in this player";

    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;

    public string url;

    // What the game asked of the view, in order: each address loaded, each script it was given.
    internal readonly List<string> loaded = new List<string>();
    internal readonly List<string> scripts = new List<string>();
    internal bool visible;

    public UniWebViewEdgeInsets insets { get; set; } = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public bool backButtonEnable { get; set; } = true;

    public void Load()
    {
        loaded.Add(url);
        OnLoadComplete?.Invoke(this, false, NoWebView);
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        visible = true;
        finishAction?.Invoke();
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        visible = false;
        finishAction?.Invoke();
    }

    public void EvaluatingJavaScript(string javaScript)
    {
        scripts.Add(javaScript);
    }

    public void CleanCache()
    {
    }

    // The start program's and tests' hook: a message the page would send (uniwebview://path?key=value).
    internal void ReceiveMessage(string rawMessage)
    {
        OnReceivedMessage?.Invoke(this, new UniWebViewMessage(rawMessage));
    }
}

public class UniWebViewEdgeInsets
{
    internal readonly int top;
    internal readonly int left;
    internal readonly int bottom;
    internal readonly int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}

// A message from the page: uniwebview://path?key=value&key=value. Values are passed on as the page
// wrote them; the game unescapes those it needs.
public class UniWebViewMessage
{
    internal UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage ?? "";
        args = new Dictionary<string, string>();
        string rest = this.rawMessage;
        int scheme = rest.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0)
        {
            rest = rest.Substring(scheme + 3);
        }
        int query = rest.IndexOf('?');
        path = (query >= 0 ? rest.Substring(0, query) : rest).TrimEnd('/');
        if (query >= 0)
        {
            foreach (string pair in rest.Substring(query + 1).Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    args[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
        }
    }

    public string rawMessage { get; }
    public string path { get; }
    public Dictionary<string, string> args { get; }
}
