
/*
 * Keeps joystick-scheme desktop bindings as Inspector strings and parses them in Start into the
 * Mappings that ControlsInterfaceJoystick reads. The strings cover jump, attack, interact and four
 * directions.
 */
using UnityEngine;

public class InputDesktopMappingJoystick : InputDesktop
{
    // for first person & third person control schemes
    [Tooltip("Jump")]
    public string button1;

    // attack for tank, shooter, firstperson and third person
    [Tooltip("Attack")]
    public string button2;

    [Tooltip("Interact: Dialogue / Mount / Dismount")]
    public string interact;

    // for desktop keyboard support
    public string up;
    public string down;
    public string left;
    public string right;
    
    /// <summary>
    /// Parsed from button1.
    /// </summary>
    public Mapping JumpButtonMapping
    {
        get;
        private set;
    }

    /// <summary>
    /// Parsed from button2.
    /// </summary>
    public Mapping AttackButtonMapping
    {
        get;
        private set;
    }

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

    /// <summary>
    /// A string containing "mouse_" becomes a Mouse mapping with the trailing number, so "mouse_1"
    /// gives button 1. Any other string becomes a Keyboard mapping, and an empty one never reports
    /// as pressed. Until this runs, every mapping is a default Keyboard mapping with a null string.
    /// </summary>
    void Start()
    {
        JumpButtonMapping = ParseMappingDefinition(button1);
        AttackButtonMapping = ParseMappingDefinition(button2);
        UpMapping = ParseMappingDefinition(up);
        DownMapping = ParseMappingDefinition(down);

        LeftMapping = ParseMappingDefinition(left);
        RightMapping = ParseMappingDefinition(right);

        InteractMapping = ParseMappingDefinition(interact);
    }

    



}
