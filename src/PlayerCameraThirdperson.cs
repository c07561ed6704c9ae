using UnityEngine;


/// <summary>
/// Third-person follow camera; it does nothing until StartControls has assigned controls, and it
/// rebuilds its target each frame from the asset's body centre.
/// </summary>
public class PlayerCameraThirdperson : TalnovoCamera
{
    private const float CAMERA_LOOSENESS = 0.5f;
    private const float CAMERA_HEIGHT = 2.0f;
    private const float CAMERA_DISTANCE = -5.0f;  // negative, becasuse I'm lazy, but the distance is always negative anyway

    public X_Controls_CharacterController controls {get; set;}

    private Vector3 targetPosition;

    // adapts to heigth of asset's anatomy
    private Vector3 heightOffset;

    // x-angle
    private float cameraPitch;


    /// <summary>
    /// LateUpdate runs after all Update calls, so the camera follows the asset's position for this
    /// frame rather than the last one.
    /// </summary>
    private void LateUpdate()
    {
        if (!controls)
        {
            return;
        }

        Positioning();
    }

    public void StartControls(X_Controls_CharacterController controls)
    {
        this.controls = controls;

        // put code that does stuff to the GameObject from here
        game.controls.cameras.ChangeCamera(CameraType.PlayerThirdPerson);

        X_CharacterAsset a = controls.asset.characterAsset;
        // Lifts the look-at point by the anatomy's height extents, so the camera aims above the
        // body centre instead of at it.
        heightOffset = new Vector3(0, a.anatomy.GetHeightExtents(), 0);

        Vector3 pos = GetAssetPos();
        
        // With zero roll, transform.forward scaled by the negative distance points straight back;
        // the Y part is then replaced by the fixed height.
        Vector3 flatBackBehindIt = CAMERA_DISTANCE * transform.forward;  // taking advantage of this camera having ZERO roll 
        // Example: forward (0,0,1) gives (0,0,-5), which becomes (0,2,-5): five units behind and
        // two up.
        Vector3 pitchedBackBehindIt = new Vector3(flatBackBehindIt.x, CAMERA_HEIGHT, flatBackBehindIt.z);

        targetPosition = pos + pitchedBackBehindIt;
        transform.position = targetPosition;

        transform.LookAt(pos);

        // The pitch is captured once here, and LookAt keeps it fixed from then on, so vertical
        // swipes never tilt this camera.
        cameraPitch = transform.rotation.eulerAngles.x;
    }

    /// <summary>
    /// Snaps the camera straight to its target with no lerp. Note that the asset's forward is
    /// negated and then multiplied by the negative distance.
    /// </summary>
    public void NotifyTurnBehindAsset()
    {
        Vector3 pos = GetAssetPos();

        // camera based on the asset rotation
        Vector3 flatBackBehindIt = CAMERA_DISTANCE * -this.controls.asset.transform.forward;  // taking advantage of this camera having ZERO roll 
        Vector3 pitchedBackBehindIt = new Vector3(flatBackBehindIt.x, CAMERA_HEIGHT, flatBackBehindIt.z);

        targetPosition = pos + pitchedBackBehindIt;
        transform.position = targetPosition;
    }

    /// <summary>
    /// Only the target is changed here; Positioning lerps the camera towards it on later frames.
    /// </summary>
    public void NotifySwipe(float swipeX)
    {
        Vector3 pos = GetAssetPos();

        // rotate around asset
        transform.RotateAround(pos, Vector3.up, swipeX * game.controls.swipeSpeed);

        // The direction is taken after RotateAround, so the new target sits on the rotated side of
        // the asset.
        Vector3 flatBackBehindIt = CAMERA_DISTANCE * (pos - transform.position).normalized;  // taking advantage of this camera having ZERO roll 
        Vector3 pitchedBackBehindIt = new Vector3(flatBackBehindIt.x, CAMERA_HEIGHT, flatBackBehindIt.z);

        targetPosition = pos + pitchedBackBehindIt;
    }

    // camera tries to stay certain distance away from asset and keep distance, if asset moves
    private void Positioning()
    {
        Vector3 pos = GetAssetPos();

        Vector3 diff = pos - transform.position;

        // don't care about the height when calculating
        float horizontalDistance = new Vector2(diff.x, diff.z).magnitude;

        // threshold between absolute CAMERA_DISTANCE and +/- CAMERA_LOOSENESS
        if (horizontalDistance < Mathf.Abs(CAMERA_DISTANCE) + CAMERA_LOOSENESS && horizontalDistance > Mathf.Abs(CAMERA_DISTANCE) - CAMERA_LOOSENESS)
        {
            // in this case, just lerp the position with framerate taken in consideration, no need to recalculate the distance
            transform.position = Vector3.Lerp(transform.position, targetPosition, 5.0f * Time.deltaTime);

            LookAt(pos);
            return;
        }

        // always stays behind asset
        Vector3 flatBackBehindIt = CAMERA_DISTANCE * (pos - transform.position).normalized;  // taking advantage of this camera having ZERO roll 
        Vector3 pitchedBackBehindIt = new Vector3(flatBackBehindIt.x, CAMERA_HEIGHT, flatBackBehindIt.z);
        
        // always back, if asset is moving too fast
        targetPosition = pos + pitchedBackBehindIt;
        
        transform.position = Vector3.Lerp(transform.position, targetPosition, 5.0f * Time.deltaTime);

        // always face asset, but not in the same rotation as asset
        LookAt(pos);
    }

    /// <summary>
    /// Needs controls.asset and its anatomy's bodyCenter; a null in either throws here.
    /// </summary>
    private Vector3 GetAssetPos()
    {
        return controls.asset.anatomy.bodyCenter.position + heightOffset;
    }

    private void LookAt(Vector3 pos)
    {
        transform.LookAt(pos);

        // focusing on pitch and yaw only, disregards roll
        Vector3 angles = transform.rotation.eulerAngles;
        // Puts the stored pitch back in the X slot, which overrides the pitch LookAt just
        // computed.
        transform.rotation = Quaternion.Euler(cameraPitch, angles.y, angles.z);
    }
}
