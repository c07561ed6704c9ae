/*
 * Sets a GridLayoutGroup's cell size from the device class and screen orientation reported by
 * game, and copies the chosen cell height into an optional LayoutElement. Initialization applies a
 * size once and then lets Update poll game.IsPortrait each frame, reapplying whenever the value
 * changes. Each apply stops the previous routine before starting a new one, so only the latest
 * orientation is applied. The routines run on game rather than on this component, which lets them
 * wait while this object is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveGrid : MonoBehaviour
{
    protected Game game;

    /// <summary>
    /// Cell size for devices that are neither phone nor tablet.
    /// </summary>
    private Vector2 defaultGridSize;

    public Vector2 phoneGridSize;
    public Vector2 tabletPortraitGridSize;
    public Vector2 tabletLandscapeGridSize;
    public GridLayoutGroup gridLayoutGroup;
    public LayoutElement dependentLayoutElement;

    /// <summary>
    /// Forces the phone size on any device, but Initialization clears it, so it only takes effect
    /// if it is set after that call.
    /// </summary>
    public bool isPhoneDebug;

    private bool isInitialized = false;

    /// <summary>
    /// Last orientation seen by Update. It starts false, so on a portrait device the first polled
    /// frame after Initialization applies the size once more.
    /// </summary>
    private bool isPortrait;

    private Coroutine onOrientationChangeRoutine;

    public void Initialization( Game game )
    {
        isPhoneDebug = false;
        this.game = game;
        
        OnOrientationChange();

        // Set last so Update does not read game before Initialization has assigned it.
        isInitialized = true;
    }
    void Update()
    {
        if ( isInitialized && isPortrait != game.IsPortrait() )
        {
            isPortrait = game.IsPortrait();

            OnOrientationChange();
        }
    }

    void OnOrientationChange()
    {
        // Stopping the earlier run keeps an older orientation from overwriting a newer one once
        // its waits finish.
        if ( onOrientationChangeRoutine != null )
        {
            game.StopCoroutine( onOrientationChangeRoutine );
        }

        // Started on game because Unity cannot start a coroutine on an inactive GameObject, and
        // this object may be inactive at this point.
        onOrientationChangeRoutine = game.StartCoroutine( OnOrientationChangeRoutine() );
    }

    IEnumerator OnOrientationChangeRoutine()
    {
        // clean up remaining cell size

        gridLayoutGroup.cellSize = Vector2.zero;

        // wait for other components to disable themselves

        while( !gameObject.activeInHierarchy )
        {
            // Checks once per frame until this object and all its parents are active.
            yield return null;
        }

        // Defers the size assignment until the end of the current frame.
        yield return new WaitForEndOfFrame();

        // set new dimensions

        if ( game.IsPhone() || isPhoneDebug )
        {
            gridLayoutGroup.cellSize = phoneGridSize;

            // The dependent element gets the cell height as both min and preferred height. For
            // example, a phoneGridSize of (200, 320) gives 320 for both, so the container fits one
            // row.
            if ( dependentLayoutElement != null )
            {
                dependentLayoutElement.minHeight = phoneGridSize.y;
                dependentLayoutElement.preferredHeight = phoneGridSize.y;
            }
        }
        else if ( game.IsTablet() )
        {
            if ( game.IsPortrait() )
            {
                gridLayoutGroup.cellSize = tabletPortraitGridSize;

                if ( dependentLayoutElement != null )
                {
                    dependentLayoutElement.minHeight = tabletPortraitGridSize.y;
                    dependentLayoutElement.preferredHeight = tabletPortraitGridSize.y;
                }
            }
            else
            {
                gridLayoutGroup.cellSize = tabletLandscapeGridSize;

                if ( dependentLayoutElement != null )
                {
                    dependentLayoutElement.minHeight = tabletLandscapeGridSize.y;
                    dependentLayoutElement.preferredHeight = tabletLandscapeGridSize.y;
                }
            }
        }
        else
        {
            // This branch leaves the dependent LayoutElement at whatever heights it already had.
            gridLayoutGroup.cellSize = defaultGridSize;
        }     
    }

    public virtual ResponsiveGrid OnOrientationChangeCallback()
    {
        return this;
    }
}
