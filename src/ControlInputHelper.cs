/*
 * Reads the named control's current value and maps it linearly onto the mapToMin..mapToMax range.
 */
using UnityEngine;

public class ControlInputHelper : MonoBehaviour
{
    public string controlName = string.Empty;

    public float mapToMin;
    public float mapToMax = 90f;

    public float GetCurrentControlValue()
    {
        return ControlInput.GetCurrentValue(controlName);
    }

    public float GetCurrentControlValueMapped()
    {
        // Example: 0.5 with the defaults 0..90 gives 0.5 * 90 + 0 = 45.
        return GetCurrentControlValue() * (mapToMax - mapToMin) + mapToMin;
    }

}
