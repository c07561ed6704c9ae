/*
 * Holds only an inspector flag, off by default, for choosing mouse over touch; nothing in this
 * class reads it.
 */
using UnityEngine;

public class SwitchMouseTouch : MonoBehaviour
{
    public bool useMouse = false;
}
