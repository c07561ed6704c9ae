/*
 * Uses the bird's-eye joystick controls unchanged, declaring no members.
 */
using UnityEngine;

public class X_Controls_Joystick_Shooter : X_Controls_Joystick_Birdview
{

}
