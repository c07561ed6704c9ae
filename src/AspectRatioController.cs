/*
 * Resizes a UI image so its height follows its sprite's aspect ratio at the current width, and
 * redoes this when the Game reports an orientation flip. Sizing runs as a coroutine hosted on the
 * Game object, and a new request stops the previous one, so only one runs at a time; destruction
 * also stops it. Orientation checks in Update wait for Initialization, while Awake only looks the
 * Game up by name if none is set yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioController : NewUIImage
{
    protected Game game;
    public LayoutElement layoutElement;
    /// <summary>
    /// Handle of the running sizing coroutine, kept so it can be stopped before a new one starts.
    /// </summary>
    IEnumerator updateSizeRoutine;
    /// <summary>
    /// Starts false, so a portrait orientation triggers a resize on the first Update after
    /// Initialization.
    /// </summary>
    bool isPortrait;
    bool isInitialized = false;

    protected override void Awake ()
    {
        if (game == null) {
            game = GameObject.Find ("_Game").GetComponent<Game> ();
        }
    }

    public void Initialization (Game game)
    {
        this.game = game;
        isInitialized = true;
    }

    void Update ()
    {
        if (isInitialized && isPortrait != game.IsPortrait ()) {
            isPortrait = game.IsPortrait ();
            OnOrientationChange ();
        }
    }

    void OnOrientationChange ()
    {
        UpdateSize (0);
    }

    public void UpdateSize (float maxWidth = 0)
    {
        StopUpdateSizeRoutine ();
        updateSizeRoutine = UpdateSizeRoutine (maxWidth);
        game.StartCoroutine (updateSizeRoutine);
    }

    public void StopUpdateSizeRoutine ()
    {
        if (updateSizeRoutine != null && game != null) {
            game.StopCoroutine (updateSizeRoutine);
        }
    }

    public void OnDestroy ()
    {
        StopUpdateSizeRoutine ();
    }

    IEnumerator UpdateSizeRoutine (float maxWidth = 0)
    {
        // The coroutine runs on the Game, not on this object, so it keeps waiting while this
        // object is inactive; the image stays hidden until the layout has been rebuilt.
        canvasGroup.alpha = 0;
        while (!gameObject.activeInHierarchy) {
            yield return null;
        }

        Canvas.ForceUpdateCanvases ();

        canvasGroup.alpha = 1;

        // A positive maxWidth fixes the width first, and the canvas is rebuilt again so the width
        // read below reflects it.
        if (maxWidth > 0 && layoutElement != null) {
            layoutElement.minWidth = maxWidth;
            layoutElement.preferredWidth = maxWidth;
            Canvas.ForceUpdateCanvases ();
        }

        float imageWidth = rect.rect.width;
        float targetHeight = 0f;
		
        // Uses the texture's size, not the sprite rect. Example: width 300 with a 1024x512 texture
        // gives ratio 2 and height 150; with no sprite the height becomes 0.
        if (image.sprite != null) {
            float spriteWidth = image.sprite.texture.width;
            float spriteHeight = image.sprite.texture.height;
            float spriteAspectRatio = spriteWidth / spriteHeight;
            targetHeight = imageWidth / spriteAspectRatio;
        }
            
        if (layoutElement != null) {
            layoutElement.minHeight = targetHeight;
            layoutElement.preferredHeight = targetHeight;
        } else {
            rect.sizeDelta = new Vector2 (rect.sizeDelta.x, targetHeight);
        }
    }
}
