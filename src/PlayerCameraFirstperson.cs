/*
 * Puts the camera at the character's eyes each LateUpdate, shifted by the recoil offset in camera
 * space and facing the eyes' rotation turned 180 degrees about y, with roll removed. It returns
 * early until controls, asset, anatomy and eyes all exist.
 */
using UnityEngine;

public class PlayerCameraFirstperson : TalnovoCamera
{
    private X_CharacterAsset characterAsset;

    public X_Controls_CharacterController controls { get; set; }

    private void LateUpdate()
    {
        if (!controls)
            return;

        if (controls.asset == null || controls.asset.anatomy == null || controls.asset.anatomy.eyes == null)
            return;

        // Cached on first use; the cast throws if the controlled asset is not an X_CharacterAsset.
        if (characterAsset == null)
            characterAsset = (X_CharacterAsset)controls.asset;

        transform.position = controls.asset.anatomy.eyes.position + transform.TransformDirection(characterAsset.RecoilOffset);
        transform.rotation = controls.asset.anatomy.eyes.rotation * Quaternion.Euler(0, 180, 0);

        // Zeroing z removes roll inherited from the eye bone, so the horizon stays level.
        var fvGyro = transform.eulerAngles;
        fvGyro.z = 0;
        transform.eulerAngles = fvGyro;
    }

    public void StartControls(X_Controls_CharacterController controls, float distance = 10)
    {
        this.controls = controls;
        game.controls.cameras.ChangeCamera(CameraType.PlayerFirstPerson);
    }
}
