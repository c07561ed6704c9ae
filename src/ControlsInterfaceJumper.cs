/*
 * Joystick interface whose jump button calls Jump directly on jumper joystick controls when those
 * are assigned, and whose attack button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceJumper : ControlsInterfaceJoystick {

    public override void PressedJumpButton()
    {
        X_Controls_Joystick_Jumper jumperControls = controls as X_Controls_Joystick_Jumper;

        if (jumperControls)
        {
            jumperControls.Jump();
        }
    }
    /// <summary>
    /// Empty override, so AttackButtonDown never becomes true for this scheme.
    /// </summary>
    public override void PressedAttackButton()
    {
        // NOTHING YET
    }
}
