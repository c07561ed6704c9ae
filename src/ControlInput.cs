using System.Collections.Generic;

/// <summary>
/// Current values of named external controls (such as "x", the player's position on an exercise
/// device), each from 0 to 1. A control that has sent no value yet reads 0.
/// </summary>
public static class ControlInput
{
    private static readonly Dictionary<string, float> currentValues = new Dictionary<string, float>();

    public static float GetCurrentValue(string controlName)
    {
        return currentValues.TryGetValue(controlName, out float value) ? value : 0f;
    }

    /// <summary>
    /// Called by whatever reads the control to store its latest value.
    /// </summary>
    public static void SetCurrentValue(string controlName, float value)
    {
        currentValues[controlName] = value;
    }
}
