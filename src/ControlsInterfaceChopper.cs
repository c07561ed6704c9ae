/*
 * Joystick interface whose interact button calls TryInteract on the controls directly, without the
 * base gui-state check.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceChopper : ControlsInterfaceJoystick {

    public override void PressedInteractButton()
    {
        controls.TryInteract();
    }

}
