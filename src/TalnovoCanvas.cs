/*
 * A singleton canvas that notifies registered listeners whenever its RectTransform's size changes,
 * checking once per frame in Update. Register needs the instance to exist, ignores duplicates and
 * notifies a new listener immediately.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]

public class TalnovoCanvas : MonoBehaviour
{

	[HideInInspector]
		public RectTransform Rect;

	public static TalnovoCanvas Instance;

	private Vector2 _oldSize;

	private readonly List<INotifyable> _listeners = new List<INotifyable>();

	private void Awake()
	{
		// Any later copy destroys its own GameObject, keeping the first instance.
		if(Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		Rect = GetComponent<RectTransform>();
		_oldSize = Rect.rect.size;
	}

	public static void Register(INotifyable that)
	{
		if(Instance == null)
			throw new System.Exception("Canvas doesn't exist yet");


		if(Instance._listeners.Contains(that))
			return;
		Instance._listeners.Add(that);
		that.Notify();
	}

	private void Update()
	{
		// Listeners hear of a size only when it differs from the last one seen.
		if(_oldSize == Rect.rect.size)
			return;

		_oldSize = Rect.rect.size;

		foreach(var listener in _listeners)      
		{
			listener.Notify();
		}
	}
}
