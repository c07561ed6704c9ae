/*
 * Joystick interface whose jump override is empty, so JumpButtonDown never becomes true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceShooter : ControlsInterfaceJoystick {

    public override void PressedJumpButton()
    {
        
    }
}
