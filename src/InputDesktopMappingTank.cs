
using UnityEngine;

/// <summary>
/// Keeps tank desktop bindings for four directions and interact as Inspector strings, parsed into
/// Mappings in Start.
/// </summary>
public class InputDesktopMappingTank : InputDesktop
{
    public Mapping UpMapping
    {
        get;
        private set;
    }

    public Mapping DownMapping
    {
        get;
        private set;
    }

    public Mapping LeftMapping
    {
        get;
        private set;
    }

    public Mapping RightMapping
    {
        get;
        private set;
    }

    public Mapping InteractMapping
    {
        get;
        private set;
    }

    public string up;
    public string down;
    public string left;
    public string right;

    public string interact;
    
    /// <summary>
    /// "mouse_0" becomes Mouse button 0; other strings become Keyboard mappings by key name, and an
    /// empty string never reports as pressed.
    /// </summary>
    void Start()
    {
        UpMapping = ParseMappingDefinition(up);
        DownMapping = ParseMappingDefinition(down);

        LeftMapping = ParseMappingDefinition(left);
        RightMapping = ParseMappingDefinition(right);

        InteractMapping = ParseMappingDefinition(interact);
    }

    



}
