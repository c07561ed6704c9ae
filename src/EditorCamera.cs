/*
 * Editor free-camera rig. It records its child MainCamera's zoom distance, eases the rig back
 * inside a square world area, and fires listener hooks once position, rotation or zoom has stayed
 * unchanged for a second. StartPlaymode stores the rig pose and the child's local position, and
 * StopPlaymode glides back to them through SmoothGoTo, which blocks CameraTouchController for two
 * seconds. Update does nothing while game is unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EditorCamera : TalnovoCamera
{
    [HideInInspector] public bool smoothFollow;
    [HideInInspector] public Transform smoothFollowTarget;

    private Vector3 savePositionBeforePlay;
    private Quaternion saveRotationBeforePlay;
    /// <summary>
    /// Holds the child's whole local position, not just z.
    /// </summary>
    private Vector3 saveZoomBeforePlay;

    public MainCamera mainCamera;
    public Transform cameraLocalContainer;
    private bool heightForMenu;

    public float zoomSpeed = 15;
    private bool useMouse;

    public Vector3 standardZoom { get; set; }

    /// <summary>
    /// The child camera's local z, refreshed only while no non-editor UI is active; during such UI
    /// it stays frozen and the zoom hook does not fire.
    /// </summary>
    public float zoom { get; set; }

    [HideInInspector] public List<ActionHook> onZoomed = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onScrolled = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onRotated = new List<ActionHook>();

    private float checkZoomMovement;
    private Vector3 checkScrollMovement;
    private Quaternion checkRotationMovement;

    private Coroutine scrolledHookRoutine;
    private Coroutine rotatedHookRoutine;
    private Coroutine zoomedHookRoutine;

    /// <summary>
    /// Half the side length of the square, in world x and z, that the rig is pulled back into.
    /// </summary>
    private float worldBoundries = 300;

    public override void Initialization(Game game)
    {
        base.Initialization(game);
        mainCamera.Initialization(game);
        standardZoom = new Vector3(0, 0, -10f);
        useMouse = game.switchMouseTouch.useMouse;
        // Build mode before any test play goes back to the place the camera starts at.
        StartPlaymode();
    }

    private void Update()
    {
        if (!game)
            return;

        if (!game.controls.IsNonEditorUiActive())
            zoom = mainCamera.transform.localPosition.z;

        CheckMovementHooks();
        CheckGlobalHeight();
        CheckWorldBoundries();
    }

    private void CheckWorldBoundries()
    {
        // The target is clamped and then approached with a Lerp rather than a snap: at 60 fps t is
        // 0.25, so a rig at x = 320 moves about 5 units back on the first frame.
        var pos = transform.position;
        if (transform.position.x < -worldBoundries) pos.x = -worldBoundries;
        if (transform.position.x > worldBoundries) pos.x = worldBoundries;
        if (transform.position.z < -worldBoundries) pos.z = -worldBoundries;
        if (transform.position.z > worldBoundries) pos.z = worldBoundries;
        transform.position = Vector3.Lerp(transform.position, pos, 15f * Time.deltaTime);
    }

    private void CheckGlobalHeight()
    {
        // Crosses to true above y = 10 and back to false at or below it.
        if (!heightForMenu)
        {
            if (mainCamera.transform.position.y > 10f)
                heightForMenu = true;
        }
        else if (mainCamera.transform.position.y <= 10f)
        {
            heightForMenu = false;
        }
    }

    private void CheckMovementHooks()
    {
        // Pinch, scroll or a single-finger move of over 10 pixels stops every coroutine on this
        // component, including pending hook delays; SmoothGoTo runs on game and is untouched.
        if (Input.touchCount > 1 ||
            Input.GetAxis("Mouse ScrollWheel") != 0 ||
            Input.touchCount > 0 && Input.GetTouch(0).deltaPosition.magnitude > 10) StopAllCoroutines();

        // Each frame with a change restarts its one-second coroutine, so continuous movement
        // fires the hook once after it settles unless a later stop cancels it.
        if (checkScrollMovement != transform.position)
        {
            if (scrolledHookRoutine != null) StopCoroutine(scrolledHookRoutine);
            scrolledHookRoutine = StartCoroutine(ScrolledHookDelay());
        }
        checkScrollMovement = transform.position;

        if (checkRotationMovement != transform.rotation)
        {
            if (rotatedHookRoutine != null) StopCoroutine(rotatedHookRoutine);
            rotatedHookRoutine = StartCoroutine(RotatedHookDelay());
        }
        checkRotationMovement = transform.rotation;

        // Compares floats exactly, so any change at all in zoom restarts the delay.
        if (checkZoomMovement != zoom)
        {
            if (zoomedHookRoutine != null) StopCoroutine(zoomedHookRoutine);
            zoomedHookRoutine = StartCoroutine(ZoomedHookDelay());
        }
        checkZoomMovement = zoom;
    }

    private IEnumerator ZoomedHookDelay()
    {
        yield return new WaitForSeconds(1);
        Core.TriggerHooks(onZoomed, null, null);
    }

    private IEnumerator RotatedHookDelay()
    {
        yield return new WaitForSeconds(1);
        Core.TriggerHooks(onRotated, null, null);
    }

    private IEnumerator ScrolledHookDelay()
    {
        yield return new WaitForSeconds(1);
        Core.TriggerHooks(onScrolled, null, null);
    }

    /// <summary>
    /// The coroutine is started on game rather than here, so it outlives this component's
    /// StopAllCoroutines; overlapping calls run at the same time.
    /// </summary>
    public void SmoothGoTo(Vector3 position, Quaternion rotation, Vector3 zoom)
    {
        game.StartCoroutine(SmoothGoToCoroutine(position, rotation, zoom));
    }

    public void StartPlaymode()
    {
        savePositionBeforePlay = transform.position;
        saveRotationBeforePlay = transform.rotation;
        saveZoomBeforePlay = mainCamera.transform.localPosition;
    }

    public Vector3 currentZoom()
    {
        return mainCamera.transform.localPosition;
    }

    public void StopPlaymode()
    {
        SmoothGoTo(savePositionBeforePlay, saveRotationBeforePlay, saveZoomBeforePlay);
    }

    private IEnumerator SmoothGoToCoroutine(Vector3 position, Quaternion rotation, Vector3 zoom)
    {
        game.controls.GetComponent<CameraTouchController>().isBlocked = true;
        // Runs for two seconds of elapsed time as an exponential approach. At 60 fps the move and
        // turn factor is 0.05 over 120 frames, leaving about 0.2% of the gap, and the zoom factor
        // 0.083 leaves almost none, so the rig ends near the target but not exactly on it.
        for (var elapsed = 0f; elapsed < 2.0f; elapsed += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(transform.position, position, 3 * Time.deltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 3 * Time.deltaTime);
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, zoom, 5 * Time.deltaTime);
            yield return null;
        }

        // Restores from blockCameraControls, so a block requested through that flag during the
        // move still holds afterwards.
        game.controls.GetComponent<CameraTouchController>().isBlocked = game.controls.GetComponent<CameraTouchController>().blockCameraControls;
    }
}
