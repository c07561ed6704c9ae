// Stand-in for the UniWebView plugin (2.x API): this player has no web view. It holds the address;
// Load, Show and Hide do nothing.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;

    public UniWebViewEdgeInsets insets { get; set; } = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public void Load()
    {
    }

    public void Show(bool fade, UniWebViewTransitionEdge direction, float duration)
    {
    }

    public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration)
    {
    }
}

public class UniWebViewEdgeInsets
{
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
    }
}

public enum UniWebViewTransitionEdge
{
    None
}
