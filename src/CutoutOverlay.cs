/*
 * Covers the screen around a target with four blinder images, leaving a window where the highlight
 * image sits. Subclasses call HighlightPositioning, which follows a world transform projected onto
 * dummyTarget when one is set, else the RectTransform target, and stores where the highlight goes.
 * Update then applies that position and sizes the blinders from the highlight's anchored position
 * and size. SetTarget and SetActiveDelayed defer work by one frame through coroutines started on
 * Game.game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutoutOverlay : MonoBehaviour
{

	/// <summary>
	/// Blinders around the highlight; SetBlindersPosition rewrites their sizes every frame.
	/// </summary>
	[SerializeField] Image left, right, top, bottom;
	[SerializeField] protected Image highlight;
    [SerializeField] protected RectTransform target;

    Vector3  highlightTargetPosition;
    [SerializeField] protected RectTransform dummyTarget;
    /// <summary>
    /// World transform to follow; when set it takes precedence over target in HighlightPositioning.
    /// </summary>
    protected Transform dummyTargetTarget;

	protected virtual void Update()
	{
        highlight.transform.position = highlightTargetPosition;

		SetBlindersPosition ();
	}

    // Function for setting target if the target is in the game world (e.g. a monster)
    public void SetDummyTarget(Transform target)
    {
        dummyTargetTarget = target;
    }

    public void SetTarget(RectTransform target)
    {
        this.target = target;

        if(target != null)
        {
            // Started on Game.game rather than this component because a coroutine cannot start on
            // an inactive object; the target is assigned again one frame later.
            Game.game.StartCoroutine(SetTargetDelayedRoutine(target));
        }

    }

	IEnumerator SetTargetDelayedRoutine(RectTransform target)
	{
		yield return null;
		this.target = target;
	}


    protected virtual void SetHighlightPosition(Vector2 position, bool hard = true)
    {
        highlightTargetPosition = position;
		if(hard)
		{
			highlight.transform.position = highlightTargetPosition;
		}
    }

    protected virtual void SetHighlightPosition(RectTransform target, bool hard = true)
    {
        Rect rect = RectTransformToScreenSpace(target);
        // Places the highlight's top-left corner so the highlight is centred on the target,
        // turning the top-origin y back into bottom-origin: a target centred at (400, 300 from
        // top) on a 1080-high screen with a 100x80 highlight gives (350, 820).
        highlightTargetPosition = new Vector2(
            rect.center.x - highlight.rectTransform.sizeDelta.x / 2,
            Screen.height - rect.center.y + highlight.rectTransform.sizeDelta.y / 2);
		
		if(hard)
		{
			highlight.transform.position = highlightTargetPosition;
		}
    }

    public void SetBlindersPosition ()
	{
		left.rectTransform.sizeDelta = new Vector2(highlight.rectTransform.anchoredPosition.x, highlight.rectTransform.sizeDelta.y);
        left.rectTransform.anchoredPosition = new Vector2(0, highlight.rectTransform.anchoredPosition.y);
		
		
		// Anchored y is negative below the top edge, so negating it gives the strip above: x 350,
		// y -260, size 100x80 on 1920x1080 makes top 260, bottom 740, left 350 and right 1470.
		top.rectTransform.sizeDelta = new Vector2(top.rectTransform.sizeDelta.x, highlight.rectTransform.anchoredPosition.y * -1f);
		bottom.rectTransform.sizeDelta = new Vector2(bottom.rectTransform.sizeDelta.x, Screen.height - highlight.rectTransform.anchoredPosition.y * -1f - highlight.rectTransform.sizeDelta.y);

		
		right.rectTransform.sizeDelta = new Vector2(Screen.width - highlight.rectTransform.anchoredPosition.x - highlight.rectTransform.sizeDelta.x, highlight.rectTransform.sizeDelta.y);
		right.rectTransform.anchoredPosition = new Vector2(0, highlight.rectTransform.anchoredPosition.y);
	}

    public Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        
        Rect rect = new Rect(transform.position.x, Screen.height - transform.position.y, size.x, size.y);
        // Moves from the pivot to the left edge and the top edge in top-origin coordinates: pivot
        // (0.5, 0.5), position (400, 780), size 200x100 on a 1080-high screen gives x 300, y 250.
        rect.x -= (transform.pivot.x * size.x);
        rect.y -= ((1.0f - transform.pivot.y) * size.y);

        return rect;
    }

    protected void HighlightPositioning(out Rect targetSizeRect)
    {
        targetSizeRect = new Rect();
        

        // With neither target set, targetSizeRect stays zero-sized and the stored highlight
        // position is left unchanged.
        if (dummyTargetTarget != null)
        {
            dummyTarget.position = Game.game.controls.cameras.activeCamera.WorldToScreenPoint(dummyTargetTarget.position);
            SetHighlightPosition(dummyTarget);
            targetSizeRect = RectTransformToScreenSpace(dummyTarget);
        }
        else if (target != null)
        {
            SetHighlightPosition(target);
            targetSizeRect = RectTransformToScreenSpace(target);
        }

    }

    public void SetActiveDelayed()
    {
        // Runs on Game.game because this object stays inactive until the routine activates it.
        Game.game.StartCoroutine(SetActiveDelayedRoutine());
    }

    IEnumerator SetActiveDelayedRoutine()
    {
        yield return null;
        gameObject.SetActive(true);
    }
}
