/*
 * Subclasses CarControlsButton and overrides the pointer-down and pointer-up handlers, each of
 * which only passes the event on to the base implementation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarControlsButtonRight : CarControlsButton
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }
}
