/*
 * Turns a pull-down on the scenes list into a refresh. During a drag, moving the content below a
 * threshold shows the refresh indicator and arms a refresh, and moving it back above cancels.
 * Releasing while armed calls Refresh, which runs a connection check on game.gui and shows the
 * spinner until the check ends. A new pull can trigger only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScenesContentHolder : Panel, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Game game;

    public ScenesContent scenesContent;

    public ScenesRefresh scenesRefresh;

    /// <summary>
    /// False from the moment a pull passes the threshold until the pull is undone or a refresh
    /// routine finishes.
    /// </summary>
    private bool ableToTriggerRefresh = true;

    private bool isRefreshing = false;

    private Coroutine refreshingRoutine;

    // refreshing Limit

    private int refreshLimit = 50;

    public ScrollRect scrollRect;

    public void Initialization( Game game )
    {
        this.game = game;

        scenesRefresh.Initialization( game );
    }

    public void OnBeginDrag( PointerEventData eventData )
    {
    }

    public void OnDrag( PointerEventData eventData )
    {
        // A position exactly at the threshold matches neither branch and changes nothing.
        if ( (scenesContent.rect.anchoredPosition.y < -refreshLimit * game.canvas.scaleFactor) && ableToTriggerRefresh )
        {
            ableToTriggerRefresh = false;
            isRefreshing = true;

            scenesRefresh.FadeIn( 1.0f );
        }
        else if ( (scenesContent.rect.anchoredPosition.y > -refreshLimit * game.canvas.scaleFactor)
                && !ableToTriggerRefresh )
        {
            ableToTriggerRefresh = true;
            isRefreshing = false;

            scenesRefresh.FadeOut( 0.0f );
        }
    }

    public void OnEndDrag( PointerEventData eventData )
    {
        if ( isRefreshing )
        {
            isRefreshing = false;
            Refresh( false );
        }
    }

    bool refreshingRoutineRunning = false;
    /// <summary>
    /// Calls made while a check is running are ignored unless forceRefresh is true, which restarts
    /// the check.
    /// </summary>
    public void Refresh( bool forceRefresh = false )
    {
        if ( !refreshingRoutineRunning || forceRefresh )
        {
            if ( refreshingRoutine != null )
            {
                game.StopCoroutine( refreshingRoutine );
            }

            refreshingRoutine = game.StartCoroutine( RefreshingRoutine() );
            scenesRefresh.StartLoading();
        }
    }

    /// <summary>
    /// Once the connection check ends, the spinner stops and the next refresh may start; offline,
    /// an alert tells so.
    /// </summary>
    IEnumerator RefreshingRoutine()
    {
        refreshingRoutineRunning = true;

        // Started by name on game.gui with the check URL as its argument. Yielding on it waits
        // until it ends, and only then is hasInternetConnection read.
        yield return game.gui.StartCoroutine( "CheckInternetConnection", Game.checkConnectionUrl );

        scenesRefresh.StopLoading();

        ableToTriggerRefresh = true;
        refreshingRoutineRunning = false;

        if ( !game.gui.hasInternetConnection )
        {
            game.gui.alertOverlay.SetupForNotification().SetTitle( "Oops!" ).SetMessage(
                    "Couldn't connect to Talnovo.\nConnect your device to the internet and try again." ).FadeIn( 1.0f );
            yield break;
        }
    }

    // eof
}
