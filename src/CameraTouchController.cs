/*
 * Moves and yaws a camera rig from touch or mouse input, but only while the GUI is in the
 * editorActive, editorPlay or playPlay substate. cameraWorldContainer is the pivot that pans and
 * turns, and mainCamera is its child that slides along its own z axis to zoom between
 * zoomCloseLimit and zoomFarLimit. Pan and zoom steps scale with the distance from the camera to
 * what it looks at, divided by referenceDistance, which is measured in Initialization;
 * Initialization must therefore run before Update. Inputs written from outside are used once and
 * then zeroed, while the smoothed fields carry damping from frame to frame.
 */
using UnityEngine;

public class CameraTouchController : MonoBehaviour
{
    private Game game;
    /// <summary>
    /// Latches to false when a press begins over a UI object and goes back to true once the touch
    /// ends or the left button is up, so a drag that started on UI never pans.
    /// </summary>
    private bool pointerStartedOverGround = true;
    public Transform cameraWorldContainer;
    public Transform mainEditorCamera;
    public Transform mainCamera;

    /// <summary>
    /// Written from outside and read only by the touch path; Update zeroes it every frame, so a
    /// caller must set it again each frame it wants zoom.
    /// </summary>
    [HideInInspector] public float zoomValue;
    private float zoomValueSmoothed;
    [HideInInspector] public float rotateValue;
    [HideInInspector] public Vector3 moveValue = Vector3.zero;
    /// <summary>
    /// Pan input for the mouse and button paths, in axis units times mouseMoveMultiplier; Update
    /// zeroes it after the control method has run.
    /// </summary>
    public Vector3 mouseMove = Vector3.zero;
    private Vector3 moveValueSmoothed = Vector3.zero;
    private Quaternion rotationSmoothed = Quaternion.identity;
    private bool useMouse;
    public float moveSensitivity = 0.7f;
    public float moveDamping = 15f;

    public float zoomSensitivity = 1f;
    public float zoomDamping = 15f;
    /// <summary>
    /// Both limits are distances behind the pivot along mainCamera's local -z; for example, a local
    /// z of -1 becomes -2, and -100 becomes -80.
    /// </summary>
    public float zoomCloseLimit = 2f;
    public float zoomFarLimit = 80f;

    public float rotateDamping = 15f;
    private float mouseMoveMultiplier = 20f;
    private float mouseZoomMultiplier = 0.1f;
    private float mouseRotateMultiplier = 5f;

    private Vector3 hitPoint = Vector3.zero;

    /// <summary>
    /// Overwritten in Initialization with the starting camera-to-pivot distance, so the inspector
    /// value only matters before that call.
    /// </summary>
    public float referenceDistance = 40f;

    public bool blockCameraControls { get; set; }

    /// <summary>
    /// Update reads this flag; EditorCamera sets it during a smooth move and then restores it from
    /// blockCameraControls.
    /// </summary>
    public bool isBlocked { get; set; }

    public void Initialization(Game game)
    {
        this.game = game;
        referenceDistance = Vector3.Distance(mainCamera.position, cameraWorldContainer.position);
        useMouse = game.switchMouseTouch.useMouse;
        blockCameraControls = false;
        isBlocked = false;
    }

    private void Update()
    {
        // Outside these states nothing runs, not even the zeroing below, so externally set values
        // wait for a matching state.
        if (game.gui.guiSubState != GuiSubState.editorActive
            && game.gui.guiSubState != GuiSubState.editorPlay
            && game.gui.guiSubState != GuiSubState.playPlay)
            return;

        if (!isBlocked)
            if (useMouse)
                CameraControlsMouse();
            else
                CameraControlsTouch();

        // These are cleared even when isBlocked is set, so input arriving during a block is
        // discarded.
        mouseMove = Vector3.zero;
        zoomValue = 0;
        rotateValue = 0;
    }

    private void CameraControlsTouch()
    {
        if (Input.touchCount > 0)
        {
            // The &= can only lower the flag and the |= on Ended only raises it, so a touch that
            // began over UI blocks panning until the finger lifts.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                pointerStartedOverGround &= !game.eventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            pointerStartedOverGround |= Input.GetTouch(0).phase == TouchPhase.Ended;

            // Panning needs exactly one finger, no selected touched asset, no charging slingshot
            // and no dragged asset; otherwise moveValue stays zero and the smoothed pan decays.
            if (pointerStartedOverGround)
                if (Input.touchCount == 1)
                    if (!game.controls.selectAndDrag.TouchedAsset ||
                        (game.controls.selectAndDrag.TouchedAsset &&
                         !game.controls.selectAndDrag.TouchedAsset.isSelected))
                        if (!game.controls.selectAndDrag.anySlingshotCharging)
                            if (!game.controls.selectAndDrag.DraggedAsset())
                                moveValue = Input.GetTouch(0).deltaPosition * game.GetRatioToReferenceDPI();
        }

        // Example: the camera is 20 units from its hit point and referenceDistance is 40, so the
        // result is 0.5; the clamp keeps it within 0.02 to 3.
        var differenceFromReference = Vector3.Distance(mainCamera.position, GetCameraHitPoint()) /
                                      referenceDistance;
        var moveDist = Mathf.Clamp(differenceFromReference, .02f, 3f);

        // With moveDamping 15 at 60 fps, t is 0.25, so each frame closes a quarter of the gap;
        // Lerp clamps t at 1 when frames are slow.
        moveValueSmoothed = Vector3.Lerp(moveValueSmoothed,
            moveValue * moveSensitivity * moveDist,
            moveDamping * Time.smoothDeltaTime);
        // Screen x maps to local x and screen y maps to local z, both negated, so the scene
        // follows the finger.
        cameraWorldContainer.Translate(-moveValueSmoothed.x, 0, -moveValueSmoothed.y, Space.Self);

        zoomValueSmoothed = Mathf.Lerp(zoomValueSmoothed,
            zoomValue * zoomSensitivity * moveDist, zoomDamping * Time.smoothDeltaTime);

        mainCamera.Translate(0, 0, zoomValueSmoothed, Space.Self);

        mainCamera.localPosition = new Vector3(mainCamera.localPosition.x, mainCamera.localPosition.y,
            -Mathf.Clamp(-mainCamera.localPosition.z, zoomCloseLimit, zoomFarLimit));

        // rotateValue is a target yaw in degrees; the smoothed rotation is applied again every
        // frame after rotateValue is zeroed, so a turn coasts out as it decays toward identity.
        var rotatePoint = Quaternion.Euler(0, rotateValue, 0);
        rotationSmoothed = Quaternion.Lerp(rotationSmoothed, rotatePoint, rotateDamping * Time.smoothDeltaTime);

        cameraWorldContainer.localRotation *= rotationSmoothed;


        moveValue = Vector3.zero;
        rotateValue = 0;

        // Zeroing x and y keeps the camera on the pivot's axis, so zoom only changes its distance.
        mainCamera.localPosition = new Vector3(0, 0, mainCamera.localPosition.z);

        mainEditorCamera.localPosition = Vector3.zero;
        // Keeps only the yaw, which drops any pitch or roll left by the repeated multiplications.
        cameraWorldContainer.rotation = Quaternion.Euler(0, cameraWorldContainer.rotation.eulerAngles.y, 0);
    }

    public void CameraControlsMouse()
    {
        if (Input.GetMouseButtonDown(0))
            pointerStartedOverGround &= !game.eventSystem.IsPointerOverGameObject();
        pointerStartedOverGround |= !Input.GetMouseButton(0);

        var differenceFromReference = Vector3.Distance(mainCamera.position, GetCameraHitPoint()) /
                                      referenceDistance;
        var moveDist = Mathf.Clamp(differenceFromReference, .02f, 3f);

        // Orbit and zoom run together with the right button, or with left alt and the left button
        // when no asset is touched: Mouse X turns the rig and Mouse Y zooms.
        if ((Input.GetKey("left alt") && Input.GetMouseButton(0) &&
             !game.controls.selectAndDrag.TouchedAsset) || Input.GetMouseButton(1))
        {
            var rotatePoint = Quaternion.Euler(0,
                Input.GetAxis("Mouse X") * mouseRotateMultiplier, 0);
            rotationSmoothed = Quaternion.Lerp(rotationSmoothed,
                rotatePoint, rotateDamping * Time.smoothDeltaTime);

            // Mouse Y is negated, so moving the mouse down gives a positive step along the
            // camera's own forward axis.
            zoomValueSmoothed = Mathf.Lerp(zoomValueSmoothed,
                -Input.GetAxis("Mouse Y") * mouseZoomMultiplier * zoomSensitivity * moveDist,
                zoomDamping * Time.smoothDeltaTime);

            mainCamera.Translate(0, 0, zoomValueSmoothed, Space.Self);

            mainCamera.localPosition = new Vector3(mainCamera.localPosition.x,
                mainCamera.localPosition.y,
                -Mathf.Clamp(-mainCamera.localPosition.z, zoomCloseLimit, zoomFarLimit));

            cameraWorldContainer.localRotation *= rotationSmoothed;
        }

        // Left ctrl with the left button pans without the UI, selection and slingshot checks; a
        // plain left drag pans only if it started off UI, alt is up, no selected asset is touched
        // and no slingshot is charging. An asset being dragged blocks both cases.
        if ((Input.GetKey("left ctrl") && Input.GetMouseButton(0)) ||
            (pointerStartedOverGround &&
             !Input.GetKey("left alt") &&
             Input.GetMouseButton(0) &&
             (!game.controls.selectAndDrag.TouchedAsset ||
              (game.controls.selectAndDrag.TouchedAsset && !game.controls.selectAndDrag.TouchedAsset.isSelected)) &&
             !game.controls.selectAndDrag.anySlingshotCharging))
            if (!game.controls.selectAndDrag.DraggedAsset())
                mouseMove = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) *
                            mouseMoveMultiplier;

        // mouseMove is left as it is here; Update clears it, so it also feeds
        // CameraControlsButtons until then.
        moveValueSmoothed = Vector3.Lerp(moveValueSmoothed,
            mouseMove * moveSensitivity * moveDist,
            moveDamping * Time.smoothDeltaTime);
        cameraWorldContainer.Translate(-moveValueSmoothed.x, 0, -moveValueSmoothed.y, Space.Self);

        // Clears the touch-path fields only; the mouse path never reads them.
        moveValue = Vector3.zero;
        rotateValue = 0;

        mainCamera.localPosition = new Vector3(0, 0, mainCamera.localPosition.z);

        mainEditorCamera.localPosition = Vector3.zero;
        cameraWorldContainer.rotation = Quaternion.Euler(0, cameraWorldContainer.rotation.eulerAngles.y, 0);
    }

    /// <summary>
    /// Button-driven controls, with action being "move", "rotate" or "zoom" and matched
    /// case-sensitively; any other string only lets the smoothed pan decay, and a null action
    /// throws on Equals.
    /// </summary>
    public void CameraControlsButtons(string action)
    {
        var differenceFromReference = Vector3.Distance(mainCamera.position, GetCameraHitPoint()) /
                                      referenceDistance;
        var moveDist = Mathf.Clamp(differenceFromReference, .02f, 3f);

        // Pan reads mouse axes here just as the mouse path does, but with no UI or asset checks.
        if (action.Equals("move"))
            mouseMove = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) *
                        mouseMoveMultiplier;

        if (action.Equals("rotate"))
        {
            var rotatePoint = Quaternion.Euler(0, Input.GetAxis("Mouse X") * mouseRotateMultiplier, 0);
            rotationSmoothed = Quaternion.Lerp(rotationSmoothed, rotatePoint, rotateDamping * Time.smoothDeltaTime);
            cameraWorldContainer.localRotation *= rotationSmoothed;
        }

        if (action.Equals("zoom"))
        {
            zoomValueSmoothed = Mathf.Lerp(zoomValueSmoothed,
                -Input.GetAxis("Mouse Y") * mouseZoomMultiplier * zoomSensitivity * moveDist,
                zoomDamping * Time.smoothDeltaTime);
            mainCamera.Translate(0, 0, zoomValueSmoothed, Space.Self);
            mainCamera.localPosition = new Vector3(mainCamera.localPosition.x, mainCamera.localPosition.y,
                -Mathf.Clamp(-mainCamera.localPosition.z, zoomCloseLimit, zoomFarLimit));
        }

        moveValueSmoothed = Vector3.Lerp(moveValueSmoothed,
            mouseMove * moveSensitivity * moveDist,
            moveDamping * Time.smoothDeltaTime);
        cameraWorldContainer.Translate(-moveValueSmoothed.x, 0, -moveValueSmoothed.y, Space.Self);

        mainCamera.localPosition = new Vector3(0, 0, mainCamera.localPosition.z);

        mainEditorCamera.localPosition = Vector3.zero;
        cameraWorldContainer.rotation = Quaternion.Euler(0, cameraWorldContainer.rotation.eulerAngles.y, 0);
    }

    /// <summary>
    /// Casts an unlimited ray from this object's position along mainCamera's forward; when nothing
    /// is hit it falls back to the pivot, so moveDist then uses the distance to the pivot. The
    /// result is also kept in hitPoint.
    /// </summary>
    private Vector3 GetCameraHitPoint()
    {
        var ray = new Ray(transform.position, mainCamera.TransformDirection(Vector3.forward));
        hitPoint = cameraWorldContainer.position;
        if (Physics.Raycast(ray, out var hit, float.PositiveInfinity))
        {
            hitPoint = hit.point;
        }

        return hitPoint;
    }
}
