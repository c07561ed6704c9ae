/*
 * Keeps a column's horizontal anchors matched to screen orientation. Awake records the anchors set
 * in the scene before applying the first layout, and each orientation change reapplies it.
 * Landscape squeezes the column into the middle 40% of its parent; portrait restores the recorded
 * anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveColumn : OrientationChangeListener
{
    public RectTransform rectTransform;

    private Vector2 defaultAnchorMin = Vector2.zero, defaultAnchorMax = Vector2.one;

    public ResponsiveColumn()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        defaultAnchorMin = rectTransform.anchorMin;
        defaultAnchorMax = rectTransform.anchorMax;

        UpdateAnchors(game.IsPhone(), game.IsPortrait());
    }

    protected override void OnOrientationChange()
    {
        base.OnOrientationChange();

        UpdateAnchors(game.IsPhone(), game.IsPortrait());
    }

    // Reposition anchors based on orientation
    public void UpdateAnchors(bool isPhone = true, bool isPortrait = true)
    {
        if (!isPortrait)
        {
            // Only x changes and the y anchors stay as they are; for example, a parent 1000 wide
            // gives x from 300 to 700.
            rectTransform.anchorMin = new Vector2(0.3f, rectTransform.anchorMin.y);
            rectTransform.anchorMax = new Vector2(0.7f, rectTransform.anchorMax.y);
        }
        else
        {
            rectTransform.anchorMin = defaultAnchorMin;
            rectTransform.anchorMax = defaultAnchorMax;
        }
    }
}
