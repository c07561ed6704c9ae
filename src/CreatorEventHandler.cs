/*
 * Declares two public UnityEvent fields and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class CreatorEventHandler : MonoBehaviour 
{
	public UnityEvent onSwitchToEditor;
	public UnityEvent onSwitchToMainMenu;
}
