using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of UI elements that take drags; subclasses override the handlers they need, the base
/// does nothing with the events.
/// </summary>
public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
}
