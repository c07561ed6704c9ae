/*
 * Reset raises onReset, and subclasses can override it because it is virtual.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreatorPanel : MonoBehaviour 
{
	public UnityEvent onReset;

	public virtual void Reset()
	{
		onReset.Invoke ();
	}
}
