/*
 * Third-person camera for a joystick-driven tank. StartControls stores the controls, switches the
 * active camera to "playerTank" and places the camera at a start offset. After that, LateUpdate
 * repositions the camera every frame, and it does nothing until controls are set.
 */
using UnityEngine;

public class PlayerCameraTank : TalnovoCamera
{
    public float cameraHeight = 10;
    private Vector3 offset;
    private Vector3 assetPosition;

    public PlayerCameraTank()
    {
    }

    public X_Controls_Joystick_Tank controls { get; set; }

    public void LateUpdate()
    {
        if (controls == default(X_Controls_Joystick_Tank))
        {
            return;
        }

        Positioning();
    }

    public void StartControls(X_Controls_Joystick_Tank controls)
    {
        this.controls = controls;

        game.controls.cameras.ChangeCamera("playerTank");

        // With cameraHeight 10 this is (0, 8, -10). cameraHeight shapes only this first placement,
        // because Positioning uses fixed distances of 10 up and 5 along the asset's forward
        // direction.
        offset = new Vector3(0, cameraHeight * 0.8f, -cameraHeight);

        transform.position = controls.asset.transform.position + offset;
    }

    private void Positioning()
    {
        assetPosition = controls.GetNoYPosition();

        Vector3 position = new Vector3(5 * controls.asset.transform.forward.x, 10, 5 * controls.asset.transform.forward.z);

        transform.position = assetPosition + position;

        transform.LookAt(assetPosition);
    }
}
