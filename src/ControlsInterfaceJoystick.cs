
/*
 * Joystick-based control interface that turns either an on-screen knob or desktop keys into
 * movement values and button flags, which controls classes read. Initialization requires
 * joystickRange and joystickKnob to be assigned; it sets the radius, hands the knob this
 * interface, and looks up the desktop mapping child only when desktop controls are enabled. Each
 * frame the base Update calls InputsMobile or InputsDesktop, which overwrite the movement
 * properties. The virtual Pressed/Released methods set or clear the button flags, and subclasses
 * override them to act on their controls directly. Press methods ignore input outside the play gui
 * state, while release methods always clear.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlsInterfaceJoystick : ControlsInterface
{
    // this comes from RectTransform of joystickRange
    public RectTransform joystickRange;

    // it moves, when dragged
    public JoystickKnob joystickKnob;
    
    /// <summary>
    /// Set only when desktop controls were enabled at Initialization; InputsDesktop and
    /// GetKeyboardDirection dereference it without a null check.
    /// </summary>
    protected InputDesktopMappingJoystick desktopControlsMapping;

    public int JoystickRadius { get; set; }

    /// <summary>
    /// Button flags stay true from a press until the matching release or ResetButtons.
    /// </summary>
    public bool JumpButtonDown { get; set; }
    public bool AttackButtonDown { get; set; }
    public bool InteractButtonDown { get; set; }

    // have value 0 or 1 (1 when pressed)
    public float MovementValue { get; set; }

    // have zero vector, when not pressed
    public float MovementValueX { get; set; }
    public float MovementValueY { get; set; }

    public Vector2 MovementDirection { get; set; }


    public override void Initialization()
    {
        base.Initialization();

        // The cast applies before the division, so integer division follows: a width of 201.6
        // becomes 201, then 100.
        JoystickRadius = (int)joystickRange.sizeDelta.x / 2;
        joystickKnob.Initialization(this);

        if (Game.game.controls.useDesktopControls)
        {
            desktopControlsMapping = this.GetComponentInChildren<InputDesktopMappingJoystick>();
            desktopMappingDefined = desktopControlsMapping!=null;
        }
    }

    /// <summary>
    /// Also runs from base Initialization through virtual dispatch, so every flag starts false.
    /// </summary>
    public override void ResetButtons()
    {
        JumpButtonDown = false;
        AttackButtonDown = false;
        InteractButtonDown = false;
    }

    public override void InputsMobile()
    {
        base.InputsMobile();

        MovementValue = joystickKnob.GetTouchValue();
        MovementValueX = joystickKnob.GetTouchValueX();
        MovementValueY = joystickKnob.GetTouchValueY();

        // A zero knob direction stays zero after normalizing.
        MovementDirection = joystickKnob.GetTouchDirection().normalized;
    }

    public override void InputsDesktop()
    {
        base.InputsDesktop();

        // desktop version
        MovementValue = GetKeyboardDirection() == Vector2.zero ? 0 : 1;
        MovementValueX = GetKeyboardDirection().x;
        MovementValueY = GetKeyboardDirection().y;
        
        // A diagonal (1,1) becomes about (0.707, 0.707) here, while MovementValueX and Y stay at
        // 1.
        MovementDirection = GetKeyboardDirection().normalized;


        // Routing through the virtual methods lets subclass overrides handle desktop keys the same
        // way as on-screen buttons.
        if (InputDesktop.GetDown(desktopControlsMapping.JumpButtonMapping))
        {
            PressedJumpButton();
        }
        
        if (InputDesktop.GetUp(desktopControlsMapping.JumpButtonMapping)) 
        {
            ReleasedJumpButton();
        }
        
        if (InputDesktop.GetDown(desktopControlsMapping.AttackButtonMapping))
        {
            PressedAttackButton();
        }
        
        if (InputDesktop.GetUp(desktopControlsMapping.AttackButtonMapping))
        {
            ReleasedAttackButton();
        }
        
        if (InputDesktop.GetDown(desktopControlsMapping.InteractMapping)) 
        {
            PressedInteractButton();
        }

        if (InputDesktop.GetUp(desktopControlsMapping.InteractMapping))
        {
            ReleasedInteractButton();
        }
    }

    private Vector2 GetKeyboardDirection()
    {
        float x = 0f;
        float y = 0f;

        // Each direction fires from its mapped key or its arrow key, so each axis ends at -1, 0 or
        // 1.
        if (InputDesktop.GetHeld(desktopControlsMapping.UpMapping) || Input.GetKey(KeyCode.UpArrow))
        {
            y += 1;
        }
        if (InputDesktop.GetHeld(desktopControlsMapping.DownMapping) || Input.GetKey(KeyCode.DownArrow))
        {
            y -= 1;
        }
        if (InputDesktop.GetHeld(desktopControlsMapping.LeftMapping) || Input.GetKey(KeyCode.LeftArrow))
        {
            x -= 1;
        }
        if (InputDesktop.GetHeld(desktopControlsMapping.RightMapping) || Input.GetKey(KeyCode.RightArrow))
        {
            x += 1;
        }

        return new Vector2(x, y);
    }

    // This has to be inside controlsInterflaceJoystick, so that ControlsInterfaceFirstperson can have code that it overrides
    // (that is different from other two (TPP + Chopper), when it comes to jumping).
    public virtual void PressedJumpButton()
    {
        // Presses outside the play gui state are dropped, so the flag stays false.
        if (Game.game.gui.guiState != GuiState.play)
        {
            return;
        }

        JumpButtonDown = true;
    }

    public virtual void ReleasedJumpButton()
    {
        // Release has no state guard, so a held flag is cleared even after leaving play.
        JumpButtonDown = false;
    }

    public virtual void PressedAttackButton()
    {
        if (Game.game.gui.guiState != GuiState.play)
        {
            return;
        }

        AttackButtonDown = true;
    }

    public virtual void ReleasedAttackButton()
    {
        AttackButtonDown = false;
    }

    public virtual void PressedInteractButton()
    {
        if (Game.game.gui.guiState != GuiState.play)
        {
            return;
        }

        InteractButtonDown = true;
    }

    public virtual void ReleasedInteractButton()
    {
        InteractButtonDown = false;
    }
}
