/*
 * Samples frame rate while the game GUI is in the editor or empty state. After each `interval`
 * seconds it compares the median or mean of the samples with lowFrameRateThreshold and invokes
 * onLowFrameRate or onHighFrameRate, then clears the samples so each window is judged alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FrameRateController : MonoBehaviour
{

    float previousFrameTime, newFrameTime, frameDeltaTime;
    public int lowFrameRateThreshold = 30;

    public int interval = 5;
    float intervalCounter;

    [SerializeField]
    public UnityEvent onLowFrameRate;

    [SerializeField]
    public UnityEvent onHighFrameRate;

    List<float> fpsCollection = new List<float>(200);

    public Reference reference = Reference.median;
    bool frameRateSet = false;
    // Update is called once per frame
    public void Update()
    {
        if (Game.game != null && Game.game.gui != null && (Game.game.gui.guiState == GuiState.editor || Game.game.gui.guiState == GuiState.empty))
        {


            // The delta comes from times stored on the two previous calls, so it lags one frame.
            // On the first call both are zero, which gives an infinite FPS.
            frameDeltaTime = newFrameTime - previousFrameTime;
            previousFrameTime = newFrameTime;
            newFrameTime = Time.time;

            float currentFPS = 1 / frameDeltaTime;
            // The frame that reaches the interval evaluates and resets instead of adding a sample.
            if (intervalCounter < interval)
            {
                fpsCollection.Add(currentFPS);
            }
            else
            {
                // A window with fewer than three samples is dropped without invoking either event.
                if (fpsCollection.Count > 2 && !frameRateSet)
                {
                    if (reference == Reference.median)
                    {
                        fpsCollection.Sort();
                    }
                    // Count/2 picks index 2 of 5 or index 3 of 6. It is a true median only when
                    // the list was sorted above.
                    float median = fpsCollection[fpsCollection.Count / 2];
                    float avg = 0;
                    foreach (float f in fpsCollection)
                    {
                        // Infinite samples, such as the first-frame one, are left out of the sum.
                        if (float.IsPositiveInfinity(f))
                            continue;
                        avg += f;
                    }
                    avg = avg / fpsCollection.Count;
                    if (reference == Reference.median)
                    {
                        if (median < lowFrameRateThreshold)
                            onLowFrameRate.Invoke();
                        else
                            onHighFrameRate.Invoke();
                    }
                    else if (reference == Reference.average)
                    {
                        if (avg < lowFrameRateThreshold)
                            onLowFrameRate.Invoke();
                        else
                            onHighFrameRate.Invoke();
                    }
                    frameRateSet = false;
                }
                fpsCollection.Clear();
                intervalCounter = 0;
            }

            intervalCounter += Time.deltaTime;
        }
    }

    public enum Reference { median, average }

}
