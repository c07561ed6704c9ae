/*
 * A base UI component that caches its RectTransform and offers chainable show and hide, size
 * access, and an eased move to a world position. Subclasses override Awake and Start and call the
 * base versions, since Awake fills rect.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RectTransform))]
public class NewUIRect : MonoBehaviour
{
	public RectTransform rect ;
	[HideInInspector]
	public bool toggle;

	[HideInInspector]
	public float moveToCounter;

	protected virtual void Awake () 
	{
		rect = GetComponent<RectTransform>();
	}
	
	public virtual void Start ()
	{
	}
	
	/*****************************************/
	/* Show/Hide/Toggle                      */
	/*****************************************/
	
	public virtual NewUIRect Show () 
	{
		if(gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");	
			return this;
		}
		
		gameObject.SetActive(true);
		return this;
	}
	
	public virtual NewUIRect Hide ()
	{
		if(gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");	
			return this;
		}
		
		gameObject.SetActive(false);
		return this;
	}

	public virtual Vector2 GetDimensions ()
	{
		return rect.sizeDelta;
	}

	public virtual void SetDimensions (Vector2 dimensions)
	{
		rect.sizeDelta = dimensions;
	}
	
	public virtual void Toggle () 
	{
		if(gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");	
			return;
		}
		
		// Uses activeSelf, so an object that is inactive only because of a parent counts as shown
		// and gets hidden.
		if (!gameObject.activeSelf)
		{
			toggle = true;
			Show ();
		}
		else
		{
			toggle = false;
			Hide ();
		}
	}

	public virtual NewUIRect MoveTo (Vector3 targetPosition)
	{
		StopCoroutine ("MoveToRoutine");
		// Started by name so that StopCoroutine with the same name can cancel a move already in
		// progress.
		StartCoroutine ("MoveToRoutine", targetPosition);

		return this;
	}

	public virtual IEnumerator MoveToRoutine (Vector3 targetPosition)
	{
		Vector3 routineStartPosition = transform.position;

		// The counter is public and only increases here, one unit per second. A move started with
		// the counter already at 1 places the object at the target at once.
		while (moveToCounter < 1)
		{
			float positionX = Mathfx.Coserp (routineStartPosition.x, targetPosition.x, moveToCounter);
			float positionY = Mathfx.Coserp (routineStartPosition.y, targetPosition.y, moveToCounter);
			float positionZ = Mathfx.Coserp (routineStartPosition.z, targetPosition.z, moveToCounter);
			transform.position = new Vector3 (positionX, positionY, positionZ);

			moveToCounter += Time.deltaTime;
			yield return null;
		}

		transform.position = targetPosition;
		targetPosition = Vector3.zero;
	}
}
