/*
 * Button used inside scrolling lists that passes its drag events on to every ScrollRect in
 * scrollRects, so a drag starting on the button still scrolls the list. A drag blocks clicks until
 * one frame after it ends, and a normal click disables the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollListItem : TalnovoButton, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Must be assigned before the first drag. An empty array means drags on the button scroll
    /// nothing.
    /// </summary>
    public ScrollRect[] scrollRects;

    protected bool isAbleToClick = true;

    public override void OnClick()
    {
        if ( !isAbleToClick )
        {
            return;
        }

        base.OnClick();

        // A long click leaves the button interactable; any other accepted click disables it.
        if ( isLongClick )
        {
            return;
        }

        button.interactable = false; 
    }

    public override void Initialization( Game game )
    {
        base.Initialization( game );
    }

    #region ScrollRectMethods

    public override void OnBeginDrag( PointerEventData pointerEventData )
    {
        isAbleToClick = false;

        foreach ( ScrollRect scrollRect in scrollRects )
        {
            scrollRect.OnBeginDrag( pointerEventData );
        }
    }

    public override void OnDrag( PointerEventData pointerEventData )
    {
        foreach ( ScrollRect scrollRect in scrollRects )
        {
            scrollRect.OnDrag( pointerEventData );
        }
    }

    public override void OnEndDrag( PointerEventData pointerEventData )
    {
        // Started by name. The one-frame delay keeps a click that arrives in the same frame the
        // drag ends from being accepted.
        StartCoroutine( "ResetClickAbilityRoutine" );

        foreach ( ScrollRect scrollRect in scrollRects )
        {
            scrollRect.OnEndDrag( pointerEventData );
        }
    }

    IEnumerator ResetClickAbilityRoutine()
    {
        yield return null;
        isAbleToClick = true;
    }

    #endregion

    // eof
}
