/*
 * Shows a UniWebView for a given URL with a scaled top inset, and keeps the close button disabled
 * until the view has been loaded and shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TalnovoWebview : MonoBehaviour
{
    [SerializeField] private UniWebView webview;
    [SerializeField] private Button closeButton;

    private WaitForEndOfFrame waitForEndOfFrame;



    public void Open(string url)
    {
        this.closeButton.interactable = false;
        this.gameObject.SetActive(true);
        this.webview.url = url;
        this.StartCoroutine(this.OpenRoutine());
    }

    private IEnumerator OpenRoutine()
    {
        // Waits until the end of this frame and then one more frame before reading the canvas
        // scale.
        yield return this.waitForEndOfFrame;
        yield return null;

        // Scales a 92-unit top inset by the canvas scale factor and floors it; for example, a
        // factor of 1.5 gives 138.
        float topOffset = Game.game.gui.GetCanvasScaleFactor() * 92;
        this.webview.insets = new UniWebViewEdgeInsets(Mathf.FloorToInt(topOffset), 0, 0, 0);
        this.webview.Load();
        this.webview.Show(false, UniWebViewTransitionEdge.None, 0.4f);

        this.closeButton.interactable = true;
    }

    public void Close()
    {
        this.webview.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
        this.gameObject.SetActive(false);
    }
}
