/*
 * Joystick interface that adds nothing to the base joystick behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceTank : ControlsInterfaceJoystick
{

}
