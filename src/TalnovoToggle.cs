/*
 * A two-state switch that fires onCallback or offCallback before recording the new state. On and
 * Off fire their callbacks even when already in that state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TalnovoToggle : MonoBehaviour
{
	[SerializeField] bool on;

    public UnityEvent onCallback;
    public UnityEvent offCallback;

    public void Toggle()
    {
        if (on)
            Off();
        else
            On();
    }

    public void On()
    {
        onCallback.Invoke();
        on = true;
    }

    public void Off()
    {
        offCallback.Invoke();
        on = false;
    }

    public bool IsOn()
    {
	    return on;
    }
}
