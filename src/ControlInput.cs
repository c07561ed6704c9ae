/// <summary>
/// Current values of named external controls (such as "x", the player's position on an exercise
/// device), each from 0 to 1. No such device is read in this program, so every control reads 0.
/// </summary>
public static class ControlInput
{
    public static float GetCurrentValue(string controlName)
    {
        return 0f;
    }
}
