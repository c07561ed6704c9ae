/*
 * Raises inspector-assigned events when a ScrollRect sits at its bottom (vertical position 0) or
 * right edge (horizontal position 1). Each check fires again on every call made while the position
 * stays at that end.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollRectEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onReachedVerticalEnd, onReachedHorizontalEnd;

    private ScrollRect scrollRect;

    private void Awake()
    {
        // The ScrollRect must be on this same GameObject; otherwise the checks fail.
        scrollRect = GetComponent<ScrollRect>();
    }

    public void CheckReachedVerticalEnd()
    {
        if (scrollRect.verticalNormalizedPosition <= 0)
            onReachedVerticalEnd.Invoke();
    }

    public void CheckReachedHorizontalEnd()
    {
        if (scrollRect.horizontalNormalizedPosition >= 1)
            onReachedHorizontalEnd.Invoke();
    }
}
