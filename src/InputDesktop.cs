using UnityEngine;

/// The idea is simple: every desktop Mapping maps an input action to either a key or a mouse button, so that the component can be customized within Inspector of a Unity editor
/// It's potentially possible rebind button during runtime, but would need some refactoring to store changes:
/// - perhaps inheriting from MonoBehaviour & using PlayerPrefs to keep track of changes
/// - perhaps Scriptable object that handles it
/// - perhaps through SavLoad
public class InputDesktop : MonoBehaviour
{
    /// <summary>
    /// Describes one desktop binding, chosen by a config string that is set in the Inspector.
    /// </summary>
    public enum InputType { Keyboard, Mouse }

    // extend definition with analog axis (mousewheel & joystick buttons), if needed
    public struct Mapping
    {
        public InputType input;
        public string stringValue;  // for keyboard only
        public int intValue;        //for mouse only (XR : now also for Joystick, depending on param stringValue - replace int values with string entries maybe ?)
    }

    // parse config format (i.e. mouse_1 or mouse_0) (or empty string for undefined)
    public Mapping ParseMappingDefinition(string definition)
    {
        return new Mapping() 
        {   
            input = definition.Contains("mouse_") ? InputType.Mouse : InputType.Keyboard,
            stringValue = definition,
            intValue = definition.Contains("mouse_") ? int.Parse(definition.Substring(6)) : -1
        };
    }


    public static bool GetHeld(Mapping mappedInput)
    {
        switch (mappedInput.input)
        {
            case InputType.Mouse: return Input.GetMouseButton(mappedInput.intValue);
            // Like GetDown and GetUp, this has an empty-string guard; Input.GetKey throws on an
            // unknown name.
            case InputType.Keyboard: return !string.IsNullOrEmpty(mappedInput.stringValue) && Input.GetKey(mappedInput.stringValue);            
        }

        return false;
    }

    public static float GetHeldAsFloat(Mapping mappedInput)
    {
        return GetHeld(mappedInput) ? 1.0f : 0.0f;
    }

    public static bool GetDown(Mapping mappedInput)
    {
        switch (mappedInput.input)
        {
            case InputType.Mouse: return Input.GetMouseButtonDown(mappedInput.intValue);
            case InputType.Keyboard: return !string.IsNullOrEmpty(mappedInput.stringValue) && Input.GetKeyDown(mappedInput.stringValue);
        }

        return false;
    }

    public static bool GetUp(Mapping mappedInput)
    {
        switch (mappedInput.input)
        {
            case InputType.Mouse: return Input.GetMouseButtonUp(mappedInput.intValue);
            case InputType.Keyboard: return !string.IsNullOrEmpty(mappedInput.stringValue) && Input.GetKeyUp(mappedInput.stringValue);
        }

        return false;
    }
}
