/*
 * Every frame, sets the parent's height to this rect's preferred layout height while keeping the
 * parent's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicHeightPanel : NewUIRect
{
    public RectTransform parent;
    
    void Update ()
    {
        UpdateParentHeight ();
    }

    /// <summary>
    /// Returns itself so calls can be chained.
    /// </summary>
    public DynamicHeightPanel UpdateParentHeight ()
    {
        Vector2 parentSize = parent.sizeDelta;
        parentSize.y = LayoutUtility.GetPreferredHeight (rect);
        parent.sizeDelta = parentSize;
        return this;
    }
}
