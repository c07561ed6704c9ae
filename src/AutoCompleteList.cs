/*
 * Shows a list of autocomplete results pinned under an input field. Typing while the field has
 * focus shows the list, starts a loading indicator and restarts a 0.2-second delay coroutine on
 * the Game, so the caller's delegate fires only after typing pauses. Rows are filled with
 * AddResult and emptied with ClearAllResults, which pool rows: cleared rows are deactivated and
 * reused before any new one is instantiated. Each frame Update moves the list to the field's
 * bottom-left corner and copies the field's width, keeping the list's own height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoCompleteList : MonoBehaviour
{
    Game game;
    public RectTransform rectTransform;
    public AutoCompleteResult autoCompleteResultPrefab;
    public RectTransform resultsHolder;
    public List<AutoCompleteResult> results = new List<AutoCompleteResult>();
    /// <summary>
    /// Deactivated rows awaiting reuse; AddResult and ClearAllResults move each row between this
    /// pool and results.
    /// </summary>
    public List<AutoCompleteResult> resultsPool = new List<AutoCompleteResult>();
    [HideInInspector]
    public InputField inputField;
    RectTransform inputFieldRectTransform;
    bool isInitialized;
    public LoadingHolder loadingHolder;
    Vector3[] inputFieldWorldCorners = new Vector3[4];
    IEnumerator delayOnValueChangedRoutine;

    public delegate void OnValueChangedDelegate ();

    public void Initialization (Game game, InputField inputField, OnValueChangedDelegate onValueChangedDelegate)
    {
        this.game = game;
        rectTransform = (RectTransform)transform;
        inputFieldRectTransform = (RectTransform)inputField.transform;
        this.inputField = inputField;

        this.inputField.onValueChanged.AddListener (delegate(string value) {
            // Only edits made while the field is focused trigger a lookup, so text set from code
            // does not.
            if (inputField.isFocused) {
                if (!gameObject.activeSelf) {
                    gameObject.SetActive (true);
                }
                if (!loadingHolder.IsLoading ()) {
                    loadingHolder.StartLoading ();
                }
                // Stopping the pending call means a burst of keystrokes yields one delegate call,
                // 0.2 seconds after the last one.
                if (delayOnValueChangedRoutine != null) {
                    game.StopCoroutine (delayOnValueChangedRoutine);
                }
                delayOnValueChangedRoutine = DelayOnValueChangedRoutine (onValueChangedDelegate);
                game.StartCoroutine (delayOnValueChangedRoutine);
            }
        });

        loadingHolder.Initialization (game);

        isInitialized = true;
    }

    IEnumerator DelayOnValueChangedRoutine (OnValueChangedDelegate onValueChangedDelegate)
    {
        yield return new WaitForSeconds (0.2f);
        onValueChangedDelegate ();
    }

    public void AddResult (string text)
    {
        AutoCompleteResult autoCompleteResult = null;

        if (resultsPool.Count > 0) {
            // A pooled row already has its parent, Game and list set, so it is only reactivated;
            // only new instances need that setup.
            autoCompleteResult = resultsPool [0];
            resultsPool.Remove (autoCompleteResult);
            autoCompleteResult.gameObject.SetActive (true);
        } else {
            autoCompleteResult = Instantiate (autoCompleteResultPrefab);
            autoCompleteResult.transform.SetParent (resultsHolder);
            autoCompleteResult.Initialization (game);
            autoCompleteResult.SetAutoCompleteList (this);
        }

        results.Add (autoCompleteResult);

        // Scale is reset because reparenting keeps world scale by default; SetAsLastSibling keeps
        // rows in the order they were added.
        autoCompleteResult.transform.localScale = Vector3.one;
        autoCompleteResult.transform.SetAsLastSibling ();
        autoCompleteResult.label.text = text;
    }

    public void ClearAllResults ()
    {
        foreach (AutoCompleteResult result in results) {
            resultsPool.Add (result);
            result.gameObject.SetActive (false);
        }
        results.Clear ();
    }

    void Update ()
    {
        if (isInitialized) {
            // GetWorldCorners fills the array starting at bottom-left, so index 0 places the
            // list's pivot just under the field.
            inputFieldRectTransform.GetWorldCorners (inputFieldWorldCorners);
            Vector3 bottomLeft = inputFieldWorldCorners [0];
            transform.position = bottomLeft;
            rectTransform.sizeDelta = new Vector2 (inputFieldRectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
        }
    }
}
