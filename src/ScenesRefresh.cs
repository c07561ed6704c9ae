/*
 * Refresh indicator for the scenes list. StartLoading fades it in, reserves 73 units of layout
 * height and spins the loading image, and StopLoading stops the spin, hides it and gives the
 * height back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScenesRefresh : Panel
{
    private Game game;

    public Image loading;

    private bool isLoading;

    public LayoutElement layoutElement;

    private Coroutine loadingRoutine;

    public void Initialization( Game game )
    {
        this.game = game;
    }

    // StartLoading

    public ScenesRefresh StartLoading()
    {
        Debug.Log( "Start loading" );

        isLoading = true;

        FadeIn( 1.0f );

        // A spin already running is stopped, so StartLoading can be called repeatedly without
        // stacking rotations.
        if ( loadingRoutine != null )
        {
            game.StopCoroutine( loadingRoutine );
        }

        loadingRoutine = game.StartCoroutine( LoadingRoutine() );

        layoutElement.minHeight = 73;

        return this;
    }

    public ScenesRefresh StopLoading()
    {
        Debug.Log( "Stop loading" );

        if ( loadingRoutine != null )
        {
            game.StopCoroutine( loadingRoutine );
        }

        Hide();

        layoutElement.minHeight = 0;

        isLoading = false;

        return this;
    }

    IEnumerator LoadingRoutine()
    {
        // Each spin starts from zero rotation.
        loading.transform.rotation = Quaternion.Euler( 0, 0, 0 );

        while ( isLoading )
        {
            // this spins the loading image

            loading.rectTransform.Rotate( 0, 0, -100 * Time.deltaTime );

            yield return null;
        }
    }

    // eof
}
