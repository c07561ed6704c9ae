/*
 * Runs a batch of coroutines in parallel and waits for all of them, reporting progress as they
 * finish. DoSimultaneously gives each batch an id, stores the batch's remaining count in
 * leftForID, and starts each coroutine inside Wrapper, which decrements that count when the
 * coroutine ends. The waiting loop polls once per frame and raises ChangedProgress with a
 * percentage whenever the count drops. It stops waiting after 30 seconds without any completion.
 * Instance must be set, by Awake or Initialization, before callers use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalnovoCoroutineSyncer : MonoBehaviour  {
    /// <summary>
    /// Measured from the last completion rather than from the start, so a slow batch that keeps
    /// making progress never times out.
    /// </summary>
    const float TIMEOUT_IN_SECONDS = 30f;
    private int remainingAssetbundleCounter;
    private int loadedAssetbundleCounter;
    private int totalAssetbundleCounter;
    private float percentageLoaded;

    public static TalnovoCoroutineSyncer Instance { get; private set; }     // using singleton because doSimultaniously is called by class instead of by object

    private int latestID = 0;
    private readonly Dictionary<int, int> leftForID = new Dictionary<int, int>();

    public event System.EventHandler<ProgressEventArgs> ChangedProgress;
    protected void OnChangedProgress(ProgressEventArgs eventArgs)
    {
        if (ChangedProgress == null) return;
        ChangedProgress(this, eventArgs);
    }

    public void Initialization()
    {
        Instance = this;
    }

    public void Awake() {
        Instance = this;
    }

    /// <summary>
    /// With an empty list the loop never runs, and the method ends in the same frame.
    /// </summary>
    public IEnumerator DoSimultaneously(List<IEnumerator> coroutines) {
        float startTime = Time.time;
        float loopTimer = Time.time;
        int localId = latestID++;

        leftForID[localId] = coroutines.Count;

        // VARIABLES FOR ROOM LOADING PROGRESS
        totalAssetbundleCounter = coroutines.Count;
        remainingAssetbundleCounter = coroutines.Count;
        loadedAssetbundleCounter = 0;
        Debug.LogWarning($"Loading {totalAssetbundleCounter} assetbundles.");

        foreach (IEnumerator coroutine in coroutines) {
            StartCoroutine(Wrapper(coroutine, localId));
        }

        // Count left = waiting for assets
        while (leftForID[localId] > 0) {
            float elapsedTime = Time.time - loopTimer;
            if (elapsedTime > TIMEOUT_IN_SECONDS)
            {
                Debug.LogError("Loading of Assetbundles took too long.");
                Game.game.googleAnalytics.analytics.TrackEvent("AssetbundleTimeOut", "/ingame/" + Application.platform, "Loading timeout /" + Application.systemLanguage + "/" + SystemInfo.graphicsDeviceVendor + "/" + SystemInfo.deviceModel, 1);
                Debug.LogError("Aborting: no assets could be loaded for " + TIMEOUT_IN_SECONDS + " seconds.");

                // Breaking out does not stop the started coroutines; they keep running and still
                // decrement their count when they finish.
                break;
            }
            if (leftForID[localId] < remainingAssetbundleCounter) {
                loopTimer = Time.time;

                loadedAssetbundleCounter += remainingAssetbundleCounter - leftForID[localId];
                // For example, with 4 coroutines, if the remaining count drops from 4 to 1 in one
                // frame, loaded becomes 3 and the percentage becomes 75.
                percentageLoaded = (100f / totalAssetbundleCounter) * loadedAssetbundleCounter;
                Debug.LogWarning(percentageLoaded + "% " + loadedAssetbundleCounter + " of " + totalAssetbundleCounter + " loaded, " + leftForID[localId] + " remaining.");
                remainingAssetbundleCounter = leftForID[localId];

                OnChangedProgress(new ProgressEventArgs(percentageLoaded));
            }
            yield return null;
        }

        Debug.LogWarning(string.Format("Assetbundles loaded in {0} seconds.", Time.time - startTime));
    }

    private IEnumerator Wrapper(IEnumerator coroutine, int id) {
        yield return StartCoroutine(coroutine);
        OnComplete(id);
    }

    private void OnComplete(int id) {
        leftForID[id]--;
    }

}
