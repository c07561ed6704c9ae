/*
 * A left-side car control whose pointer down and up handlers pass straight through to
 * CarControlsButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarControlsButtonLeft : CarControlsButton
{
    public CarControlsButtonLeft()
    { 
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }
}
