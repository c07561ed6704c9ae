/*
 * Tells taps apart from longer presses on a UI element. Pointer down starts a coroutine that adds
 * frame time to counter, and pointer up stops it and fires onPress if the hold lasted under 0.2
 * seconds. Beginning a drag fires onBeginDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;

public class EditorCameraController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent onPress;
	public UnityEvent onBeginDrag;
	public string action;
	private IEnumerator counterRoutine;
	private float counter;
	private bool isCounting;

	public virtual void OnPointerDown(PointerEventData eventData)
	{
		Debug.Log (eventData.position);
		StartCounterRoutine ();
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		Debug.Log (eventData.position);
		StopCounterRoutine ();
		// Example: a release after 0.15 s fires onPress, but a hold of 0.3 s does not, even
		// without any drag.
		if (counter < 0.2f) {
			onPress.Invoke ();
		}
	}

	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		onBeginDrag.Invoke ();
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		Debug.Log (Game.game);
	}
		
	public virtual void OnEndDrag(PointerEventData eventData)
	{
		
	}

	private void StartCounterRoutine()
	{
		// Stops any earlier counter first, so two routines never add to counter at once.
		StopCounterRoutine ();
		counterRoutine = CounterRoutine ();
		isCounting = true;
		StartCoroutine (counterRoutine);
	}

	private void StopCounterRoutine()
	{
		if(counterRoutine != null)
			StopCoroutine (counterRoutine);
		isCounting = false;
	}

	private IEnumerator CounterRoutine()
	{
		// counter resets when the routine begins, so each press is timed from zero.
		counter = 0f;	
		while(isCounting)
		{		
			counter += Time.deltaTime;
			yield return null;
		}
	}
}
