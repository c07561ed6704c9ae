/*
 * A base button that turns pointer events into click, double-click and long-click callbacks,
 * forwards drags to dependent scroll rects and animates scaling up and down. Pointer down starts a
 * 0.75 s long-click coroutine that fills the optional loading circle; pointer up, a drag or a
 * click stops it. A click within 0.2 s of a previous click counts as a double click. The
 * coroutines run on the Game, so Initialization must set game before presses, long clicks and
 * scaling work.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TalnovoButton : NewUIImage, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler {

    [HideInInspector]
    public Game game;

    public Button button;

    /// <summary>
    /// Set when a long click completes and cleared only on the next pointer down; until then
    /// OnClick does nothing.
    /// </summary>
    protected bool isLongClick;
    public ButtonLoadingCircle buttonLoadingCircle;
    private bool ableToDoubleClick;

    public RectTransform scaleTarget;

    /// <summary>
    /// Set when a drag begins and cleared on pointer down, so the click that ends a drag is
    /// ignored.
    /// </summary>
    protected bool isBeingDragged;
    private bool scaledUp;
    /// <summary>
    /// Shared by LongClickRoutine and Scale; each resets it to zero when it starts.
    /// </summary>
    private float scaleCounter;

    private Coroutine longClickRoutine;
    private Coroutine doubleClickRoutine;
    private Coroutine scaleRoutine;

    /// <summary>
    /// Drags are passed on so a button inside a scroll view still lets the view scroll.
    /// </summary>
    public ScrollRect[] dependentScrollRects;

    protected override void Awake()
    {
        base.Awake();
        // The loading circle is optional; without one nothing needs initializing.
        if (buttonLoadingCircle == null)
        {
            return;
        }
        buttonLoadingCircle.Initialization();
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }

    public TalnovoButton SetColor(Color color)
    {
        var col = button.colors;
        col.normalColor = color;
        button.colors = col;

        return this;
    }

    public virtual void PressButton()
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Disabled buttons start no long click.
        if (!button.interactable)
            return;

        isBeingDragged = false;

        // Clears the flag from any earlier long click before timing a new one.
        ResetLongClick();
        StartLongClick();
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        StopLongClick();
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        StopLongClick();
        isBeingDragged = true;

        foreach (ScrollRect scrollRect in dependentScrollRects)
            scrollRect.OnBeginDrag(eventData);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        foreach (ScrollRect scrollRect in dependentScrollRects)
            scrollRect.OnDrag(eventData);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        foreach (ScrollRect scrollRect in dependentScrollRects)
            scrollRect.OnEndDrag(eventData);
    }

    public void StartLongClick()
    {
        // Stopping the previous routine keeps only one long-click timer running.
        if (longClickRoutine != null)
            game.StopCoroutine(longClickRoutine);
        if(game != null)
            longClickRoutine = game.StartCoroutine(LongClickRoutine());
    }

    public void StopLongClick()
    {
        if (longClickRoutine != null)
            game.StopCoroutine(longClickRoutine);

        if (buttonLoadingCircle == null)
        {
            return;
        }

        // Releasing empties the circle whether or not the long click finished.
        buttonLoadingCircle.image.fillAmount = 0f;
    }

    private IEnumerator LongClickRoutine()
    {
        scaleCounter = 0f;

        // Fills at 1 / 0.75 ≈ 1.33 per second, so the circle is about full at 0.75 s; at 60 fps
        // each frame adds about 0.022.
        float fillFactor = 1f / 0.75f;

        if (buttonLoadingCircle != null)
        {
            buttonLoadingCircle.image.fillAmount = 0f;
        }
        while (scaleCounter < 0.75f)
        {
            scaleCounter += Time.deltaTime;

            if (buttonLoadingCircle != null)
            {
                buttonLoadingCircle.image.fillAmount += fillFactor * Time.deltaTime;
            }
            yield return null;
        }
        scaleCounter = 0f;

        if (buttonLoadingCircle != null)
        {
            // Sets an exact 1, since summing frame times can fall short of or pass it.
            buttonLoadingCircle.image.fillAmount = 1f;
        }
        isLongClick = true;
        OnLongClick();
    }

    private IEnumerator DoubleClickRoutine()
    {
        ableToDoubleClick = true;
        yield return new WaitForSeconds(0.2f);
        ableToDoubleClick = false;
    }

    public void ResetLongClick()
    {
        isLongClick = false;
    }

    public virtual void OnClick()
    {
        // Ignored after a long click, during a drag, or while disabled.
        if (isLongClick || isBeingDragged || !button.interactable)
            return;

        StopLongClick();

        // A second click inside the window raises OnDoubleClick; otherwise this click opens a new
        // 0.2 s window.
        if (ableToDoubleClick)
            OnDoubleClick();
        else
        {
            if(game != null)
                game.StartCoroutine(DoubleClickRoutine());
        }
    }

    public virtual void OnLongClick()
    {
        // A long click cancels any pending double-click window.
        StopDoubleClick();

        if (!button.interactable)
            return;


        if (buttonLoadingCircle == null)
        {
            return;
        }

        // The circle empties once the long click has fired.
        buttonLoadingCircle.image.fillAmount = 0f;
    }

    public virtual void OnDoubleClick()
    {
        StopDoubleClick();
    }

    private void StopDoubleClick()
    {
        if (doubleClickRoutine != null)
            game.StopCoroutine(doubleClickRoutine);

        game.StopCoroutine(DoubleClickRoutine());
        ableToDoubleClick = false;
    }

    public virtual TalnovoButton ScaleUp()
    {
        // Repeated ScaleUp calls and inactive objects are ignored.
        if (scaledUp || !gameObject.activeInHierarchy)
            return this;
        scaledUp = true;

        if (scaleRoutine != null)
            game.StopCoroutine(scaleRoutine);
        // Starts the animation toward the raised size.
        scaleRoutine = game.StartCoroutine(Scale(true));

        return this;
    }

    public virtual TalnovoButton ScaleDown()
    {
        if (!scaledUp || !gameObject.activeInHierarchy)
            return this;
        scaledUp = false;

        if (scaleRoutine != null)
            game.StopCoroutine(scaleRoutine);
        scaleRoutine = game.StartCoroutine(Scale(false));

        return this;
    }

    private IEnumerator Scale(bool up = true)
    {
        scaleCounter = 0f;
        // The start value is read from this object's own scale x, while the animation writes to
        // scaleTarget.
        Vector3 initialScale = transform.localScale;
        float scale = initialScale.x;
        while (scaleCounter < 1f)
        {
            if (up)
                scale = Mathfx.Berp(initialScale.x, 1.2f, scaleCounter);
            else
                scale = Mathfx.Berp(initialScale.x, 1f, scaleCounter);

            scaleTarget.localScale = new Vector3(scale, scale, scale);

            // The counter grows 7.5 per second, so the animation lasts about 1 / 7.5 ≈ 0.13 s.
            scaleCounter += Time.deltaTime * 7.5f;
            yield return null;
        }

        // Ends on exact values of 1.2 or 1, whatever the last frame reached.
        if (up)
        {
            scale = 1.2f;
            scaledUp = true;
        }
        else
        {
            scale = 1f;
            scaledUp = false;
        }
        scaleTarget.localScale = new Vector3(scale, scale, scale);
    }

    public bool IsScaledUp()
    {
        return scaledUp;
    }
}
