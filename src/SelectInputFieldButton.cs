/*
 * Button laid over an input field inside scrolling content. A plain click hands input to the
 * field. Drag events are passed on to each listed ScrollRect, so dragging on the button still
 * scrolls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectInputFieldButton : TalnovoButton
{
    public InputField inputField;
    public ScrollRect[] dragScrollRects;

    public SelectInputFieldButton()
    {
    }

    public override void OnClick()
    {
        base.OnClick();

        // isBeingDragged and isLongClick come from TalnovoButton, so a drag or a long press never
        // opens the field.
        if (!isBeingDragged && !isLongClick)
        {
            SetupInputField();
        }
    }

    public void SetupInputField()
    {
        inputField.enabled = true;
        // The button stays disabled while editing; ResetInputField switches back to button mode.
        button.enabled = false;
        inputField.ActivateInputField();
    }

    public void ResetInputField()
    {
        inputField.enabled = false;
        button.enabled = true;
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnBeginDrag(eventData);
        }
    }

    public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDrag(eventData);

        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnEndDrag(eventData);
        }
    }
}
