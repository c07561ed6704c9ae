/*
 * Sets this object's LayoutElement minimum and preferred width and height from one of four
 * inspector pairs, chosen by device kind and orientation. On the first enable, a coroutine waits
 * until Game.game and the LayoutElement are both available. It then applies the sizes and adds a
 * callback to Game.game's orientation-change list that applies them again. OnDestroy removes that
 * callback, but only if it was added.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveLayoutElement : MonoBehaviour
{
    private LayoutElement layoutElement;

    /// <summary>
    /// In each Vector2, x is copied to the width and y to the height.
    /// </summary>
    public Vector2 minDimensionsPhoneLandscape, preferredDimensionsPhoneLandscape;
    public Vector2 minDimensionsPhonePortrait, preferredDimensionsPhonePortrait;
    public Vector2 minDimensionsTabletLandscape, preferredDimensionsTabletLandscape;
    public Vector2 minDimensionsTabletPortrait, preferredDimensionsTabletPortrait;

    /// <summary>
    /// Set only after the callback is added, so re-enabling the object starts no second coroutine.
    /// </summary>
    private bool initializationComplete = false;

    /// <summary>
    /// Kept in a field so OnDestroy removes the same delegate instance that was added.
    /// </summary>
    private Action<Game.DeviceOrientationState> onOrientationChange;

    public ResponsiveLayoutElement()
    {
    }

    private void Awake()
    {
        layoutElement = GetComponent<LayoutElement>();
    }

    private void OnEnable()
    {
        if (!initializationComplete)
        {
            StartCoroutine(StartRoutine());
        }
    }

    private IEnumerator StartRoutine()
    {
        // Checks once per frame until both are non-null.
        while (Game.game == null || layoutElement == null)
        {
            yield return null;
        }

        UpdateLayoutElement();

        // The orientation argument is ignored, because UpdateLayoutElement reads the device state
        // again from Game.game.
        onOrientationChange = a =>
        {
            UpdateLayoutElement();
        };
        Game.game.onOrientationChangeCallbacks.Add(onOrientationChange);

        initializationComplete = true;
    }

    private void OnDestroy()
    {
        if (initializationComplete)
        {
            Game.game.onOrientationChangeCallbacks.Remove(onOrientationChange);
        }
    }

    /// <summary>
    /// Phone is tested before tablet. If no device-and-orientation pair matches, nothing changes
    /// and the earlier sizes stay.
    /// </summary>
    private void UpdateLayoutElement()
    {
        if (Game.game.IsPhone() && Game.game.IsLandscape())
        {
            layoutElement.minWidth = minDimensionsPhoneLandscape.x;
            layoutElement.minHeight = minDimensionsPhoneLandscape.y;
            layoutElement.preferredWidth = preferredDimensionsPhoneLandscape.x;
            layoutElement.preferredHeight = preferredDimensionsPhoneLandscape.y;
        }
        else if (Game.game.IsPhone() && Game.game.IsPortrait())
        {
            layoutElement.minWidth = minDimensionsPhonePortrait.x;
            layoutElement.minHeight = minDimensionsPhonePortrait.y;
            layoutElement.preferredWidth = preferredDimensionsPhonePortrait.x;
            layoutElement.preferredHeight = preferredDimensionsPhonePortrait.y;
        }
        else if (Game.game.IsTablet() && Game.game.IsLandscape())
        {
            layoutElement.minWidth = minDimensionsTabletLandscape.x;
            layoutElement.minHeight = minDimensionsTabletLandscape.y;
            layoutElement.preferredWidth = preferredDimensionsTabletLandscape.x;
            layoutElement.preferredHeight = preferredDimensionsTabletLandscape.y;
        }
        else if (Game.game.IsTablet() && Game.game.IsPortrait())
        {
            layoutElement.minWidth = minDimensionsTabletPortrait.x;
            layoutElement.minHeight = minDimensionsTabletPortrait.y;
            layoutElement.preferredWidth = preferredDimensionsTabletPortrait.x;
            layoutElement.preferredHeight = preferredDimensionsTabletPortrait.y;
        }
    }
}
