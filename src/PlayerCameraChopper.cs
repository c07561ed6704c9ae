/*
 * Follow camera for a chopper. StartControls activates it, sets the same height-based offset and
 * snaps there. Each LateUpdate it eases toward the asset's position plus that offset plus a speed
 * offset that rises and pulls back with speed, so it moves after the chopper has moved that frame.
 */
using UnityEngine;

public class PlayerCameraChopper : TalnovoCamera
{
    public float cameraHeight = 10;
    private Vector3 offset;
    private Vector3 assetPosition;
    private Vector3 oldAssetPosition;
    private Vector3 speedOffset;
    public X_Controls_Chopper controls { get; set; }

    private void LateUpdate()
    {
        if (!controls)
            return;
        Positioning();
    }

    public void StartControls(X_Controls_Chopper controls)
    {
        this.controls = controls;

        game.controls.cameras.ChangeCamera(CameraType.PlayerChopper);
        offset = new Vector3(0, cameraHeight * 0.8f, -cameraHeight);

        oldAssetPosition = controls.asset.transform.position;
        transform.position = controls.asset.transform.position + offset;
        speedOffset = Vector3.zero;
    }

    private void Positioning()
    {
        assetPosition = controls.asset.transform.position;
        // Speed uses the asset's full position, so climbing and diving count as well as horizontal
        // travel.
        var speed = Vector3.Distance(oldAssetPosition, assetPosition) / Time.deltaTime / 25f;
        speedOffset = Vector3.Lerp(speedOffset, new Vector3(0, speed * 15, -speed * 15), 1.5f * Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, assetPosition + offset + speedOffset, 1f * Time.deltaTime);

        oldAssetPosition = assetPosition;
    }
}
