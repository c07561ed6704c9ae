using System;
using UnityEngine;
using UnityEngine.UI;

public class X_Controls_Joystick_Tank : X_Controls
{
    private ControlsInterfaceTank controlsInterfaceTank;
    private X_Tank tank;

    private float maxSteeringAngle = 60f;
    private float maxMotorTorque = 400f;


    public X_Controls_Joystick_Tank ()
    {

    }


    // Connect with the asset and its controls via the game
    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);

        tank = asset as X_Tank;
        controlsInterfaceTank = controlsInterface as ControlsInterfaceTank;

        // Fails early so later calls never dereference a null tank or interface.
        if (!(tank != null && controlsInterfaceTank != null)) {
            throw new MissingComponentException("X_Controls_Joystick_Tank has to have the ControlsInterfaceTank attached and works only on X_Tank.");
        }
    }


    public override void StartControls()
    {
        base.StartControls();

        // The tank camera is started before the tank itself, with these controls passed in.
        game.controls.cameras.playerCameraTank.StartControls(this);
        tank.StartControls();
    }


    public override void StopControls()
    {
        base.StopControls();

        tank.StopControls();
    }


    // Watch for keyboard / joystic inputs in playmode
    public override void ControlsPlaymode()
    {
        // Firing and head aiming share button2, so holding it both fires and turns the head in
        // desktop mode.
        ControlsAttacking ();
        TurnHeadToMouseClick();
        JoystickControls_Tank ();
    }


    // Turn the X_Primitive's Head towards the point the player is pointing at.
    protected void TurnHeadToMouseClick ()
    {
        // The player wants to change the head direction
        if (controlsInterfaceTank.button2Down && game.controls.useDesktopControls) {

            Ray ray = game.controls.cameras.activeCamera.ScreenPointToRay (Input.mousePosition);
            RaycastHit raycastHit;

            // Das Objekt, wohin der Ray traf, ist nicht der Primitive
            if (Physics.Raycast (ray, out  raycastHit)) {

                // Clicking the own asset leaves the head where it is, since that point gives no
                // useful direction.
                if (raycastHit.collider.gameObject == asset.gameObject) {
                    return;
                }

                // Point the X_Primitive's head in the direction of the point the player is pointing at
                Vector3 direction = transform.position - raycastHit.point;
                // The vertical part is dropped so the head only turns horizontally; direction
                // points from the hit to the tank, hence the negation.
                asset.anatomy.head.forward = -Vector3.Normalize(new Vector3(direction.x, 0, direction.z));
            }
        }
    }


    // Make a Tank fire up
    protected void ControlsAttacking()
    {
        // Regular attack
        if (controlsInterfaceTank.button2Down) {
            tank.Attacking ();
        }
    }


    // Watch for inputs from a joypad's joystick and a gamepad's shoulderbutton
    // Move the X_Primitive accordingly or make it jump
    protected void JoystickControls_Tank ()
    {        
        // Input is negated on both axes; a full stick (y = -1) gives 400 torque and x = -1 gives
        // 60 degrees of steering.
        float motor = maxMotorTorque * -controlsInterfaceTank.movementDirection.y;
        float steering = maxSteeringAngle * -controlsInterfaceTank.movementDirection.x;

        tank.SetMotor (motor);
        tank.SetSteering (steering);
    }


}
