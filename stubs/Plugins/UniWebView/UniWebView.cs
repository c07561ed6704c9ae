// Stand-in for the UniWebView plugin (2.x API): this player has no web view. It holds the address,
// insets and visibility; Load records the address and loads nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;

    // What the game asked of the view, in order: each address loaded.
    internal readonly List<string> loaded = new List<string>();
    internal bool visible;

    public UniWebViewEdgeInsets insets { get; set; } = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public void Load()
    {
        loaded.Add(url);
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
}

public class
 UniWebViewEdgeInsets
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
