/*
 * A full-screen loading panel that fades in and starts spinning as soon as it wakes; StopLoading
 * fades it out and ends the spin. The message and the hints grid are controlled separately through
 * their own chained methods.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadingOverlay : Panel {

    public Image loading;
    bool isLoading;

    public NewUIText message;

    public HintsGrid hintsGrid;

    public void Initialization(Game game) {
        hintsGrid.Initialization(game);
    }

    protected override void Awake() {
        base.Awake();

        StartLoading();
    }

    public LoadingOverlay StartLoading() {
        isLoading = true;
        base.FadeIn(1f);
        // The coroutine is started by name so that StopLoading can stop it with the string
        // overload.
        StartCoroutine("LoadingRoutine");
        return this;
    }

    public LoadingOverlay StopLoading() {
        StopCoroutine("LoadingRoutine");
        base.FadeOut(0f);
        isLoading = false;
        return this;
    }

    public LoadingOverlay SetMessage(string message) {
        ResetMessage();
        this.message.text.text = message;
        return this;
    }

    public LoadingOverlay ResetMessage() {
        message.text.text = string.Empty;
        return this;
    }

    public LoadingOverlay ShowMessage() {
        message.FadeIn(1f);
        return this;
    }

    public LoadingOverlay HideMessage() {
        message.FadeOut(0f);
        return this;
    }

    IEnumerator LoadingRoutine() {

        // Each start resets the spinner to upright.
        loading.transform.rotation = Quaternion.Euler(0, 0, 0);

        // The spinner turns at -100 degrees per second around z, scaled by frame time, until
        // isLoading is false.
        while (isLoading) {
            loading.rectTransform.Rotate(0, 0, -100 * Time.deltaTime);

            yield return null;
        }
    }
}
