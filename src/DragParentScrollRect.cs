/*
 * Forwards a drag to every listed ScrollRect only when it starts mostly vertical. The direction is
 * decided once from the first delta in OnBeginDrag, and the whole drag follows that choice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragParentScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect[] scrollRects;
    
    private bool scrollParent = true;
    
    // on start of dragging - find the direction of dragging
    public void OnBeginDrag (PointerEventData pointerEventData)
    {
        // Example: a delta of (3, 8) is forwarded; (8, 3) or a tie such as (5, 5) is not.
        scrollParent = Mathf.Abs (pointerEventData.delta.y) > Mathf.Abs (pointerEventData.delta.x);
        
        if (!scrollParent) {
            return;
        }
        
        for (int i = 0; i < scrollRects.Length; i++) {
            scrollRects [i].OnBeginDrag (pointerEventData);
        }
    }
    
    // Called when dragging
    public void OnDrag (PointerEventData pointerEventData)
    {
        if (!scrollParent) {
            return;
        }
        
        for (int i = 0; i < scrollRects.Length; i++) {
            scrollRects [i].OnDrag (pointerEventData);
        }
    }
    
    // On end of dragging
    public void OnEndDrag (PointerEventData pointerEventData)
    {
        if (!scrollParent) {
            return;
        }
        
        for (int i = 0; i < scrollRects.Length; i++) {
            scrollRects [i].OnEndDrag (pointerEventData);
        }
        
        // Reset after a forwarded drag; after a horizontal drag it stays false until the next
        // OnBeginDrag recomputes it.
        scrollParent = true;
    }
}
