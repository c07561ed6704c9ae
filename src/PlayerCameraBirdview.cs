/*
 * Overhead follow camera for a character controller. StartControls activates it and snaps it to an
 * offset of cameraHeight times 0.8 up and cameraHeight back (for 10, that is 8 up and 10 back).
 * Each Update it eases toward the controller's grounded position plus movement direction, plus
 * that offset, plus a speed offset that lifts it and pulls it back when moving fast.
 */
using UnityEngine;

public class PlayerCameraBirdview : TalnovoCamera
{
    public float cameraHeight = 10;
    private Vector3 offset = Vector3.zero;
    private Vector3 assetPosition = Vector3.zero;
    private Vector3 oldAssetPosition = Vector3.zero;
    private Vector3 speedOffset = Vector3.zero;
    public X_Controls_CharacterController controls { get; set; }

    private void Update()
    {
        if (controls == null)
            return;
        Positioning();
    }

    public void StartControls(X_Controls_CharacterController controls)
    {
        this.controls = controls;

        game.controls.cameras.ChangeCamera(CameraType.PlayerBirdView);
        offset = new Vector3(0, cameraHeight * 0.8f, -cameraHeight);

        oldAssetPosition = controls.GetPositionXZ();
        transform.position = controls.asset.transform.position + offset;
        speedOffset = Vector3.zero;
    }

    private void Positioning()
    {
        assetPosition = controls.GetPositionXZ();
        // Example: moving 0.5 units in a 0.02 s frame gives 25 units per second, divided by 25
        // that is 1, so the speed offset heads toward 15 up and 15 back.
        var speed = Vector3.Distance(oldAssetPosition, assetPosition) / Time.deltaTime / 25f;
        speedOffset = Vector3.Lerp(speedOffset, new Vector3(0, speed * 15, -speed * 15), 1.5f * Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position,
            controls.GetGroundedPositionAddingMovementDirection() + offset + speedOffset, Time.deltaTime);

        oldAssetPosition = controls.GetPositionXZ();
    }
}
