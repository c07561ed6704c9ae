/*
 * Joystick interface whose jump button calls Jump directly when the assigned controls are
 * bird-view joystick controls, skipping the base gui-state check and JumpButtonDown flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceBirdview : ControlsInterfaceJoystick {

    public override void PressedJumpButton()
    {
        X_Controls_Joystick_Birdview birdviewControls = controls as X_Controls_Joystick_Birdview; 

        if (birdviewControls)
        {
            birdviewControls.Jump();
        }
    }
}
