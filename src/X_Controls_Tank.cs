/*
 * Connects an RTC tank to the game's InputController. Each frame that the tank controller accepts
 * control, the move axes become gas, brake and steer, the look axes turn the tank camera, and two
 * raycasts place the hit-preview marker and the gun's target point. Button events fire the gun or
 * dismount, but only for the live, initialized current player tank. Start and stop switch the tank
 * camera, engine, controller and crosshair, and stopping also freezes the rigidbody for half a
 * second.
 */
using System.Collections;
using Talnovo.Input;
using UnityEngine;
using UnityEngine.UI;

public class X_Controls_Tank : X_Controls
{
    static readonly WaitForSeconds HARD_STOP_DELAY = new WaitForSeconds(0.5f);

    InputController inputController;
    RTC_TankController tankController;
    RTC_TankGunController tankGunController;

    X_Tank tank;
    float assetDefaultDrag;

    Vector2 hitPreviewLocation = Vector3.zero;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);

        tankController = asset.GetComponent<RTC_TankController>();
        // A missing tank component fails initialization at once with an exception.
        if (!tankController) throw new MissingReferenceException("Gimme tank contrulz");
        tankGunController = asset.GetComponent<RTC_TankGunController>();
        if (!tankGunController) throw new MissingReferenceException("No tank gun controller found on tank.");
        tank = asset as X_Tank;
        if (!tank) throw new MissingReferenceException("X_Tank_Controls can only be a power for X_Tank");

        // Saved so that HardstopTank can restore the drag after setting it to infinity.
        assetDefaultDrag = asset._rigidbody.drag;

        inputController = game.controls.inputController;
        if (inputController == null) throw new MissingReferenceException("No InputController found!");

        inputController.SubscribeButtonPressed(InputController_ButtonPressed);
        // The tank starts with controls off until StartControls.
        StopControls();
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        base.OnSubStateChangeSpecific(subState);

        if (subState == GuiSubState.editorActive || subState == GuiSubState.playPause)
        {
            // Pausing or returning to the editor stops the engine and hard-stops the rigidbody,
            // but leaves the controller component enabled.
            StopTankMode();
        }
    }

    void Update()
    {
        if (!tankController.canControl)
        {
            return;
        }

        float moveHorizontal = inputController.GetAxis(GameAxis.MoveHorizontal);
        float moveVertical = inputController.GetAxis(GameAxis.MoveVertical);
        // One axis drives both inputs: forward gives positive gas and negative brake, and reverse
        // gives the opposite.
        tankController.gasInput = moveVertical;
        tankController.brakeInput = -moveVertical;
        tankController.steerInput = moveHorizontal;

        // Look input is halved before it reaches the tank camera.
        tankGunController.tankCamera.lookX = inputController.GetAxis(GameAxis.LookHorizontal) * 0.5f;
        tankGunController.tankCamera.lookY = inputController.GetAxis(GameAxis.LookVertical) * 0.5f;

        Transform gunLook = asset.anatomy.muzzles[0];
        Ray hitPreviewRay = new Ray(gunLook.position, gunLook.forward);
        Debug.DrawRay(gunLook.position, gunLook.forward * 10000, Color.red);
        Debug.DrawRay(game.controls.cameras.activeCamera.transform.position, game.controls.cameras.activeCamera.transform.forward * 10000, Color.green);
        if (Physics.Raycast(hitPreviewRay, out RaycastHit hitInfo, 1000))
        {
            // Moves the marker 5 * smoothDeltaTime of the remaining way per frame, about 8% at 60
            // fps, so it trails the muzzle's aim smoothly.
            hitPreviewLocation = Vector3.Lerp(hitPreviewLocation, game.controls.cameras.activeCamera.WorldToScreenPoint(hitInfo.point), 5 * Time.smoothDeltaTime);

        }
        else
        {
            hitPreviewLocation = Vector3.Lerp(hitPreviewLocation, game.controls.cameras.activeCamera.WorldToScreenPoint(gunLook.forward*1000), 5 * Time.smoothDeltaTime);
        }

        // Screen pixels are divided by the scale factor to get the anchored position.
        tank.hitPreview.rectTransform.anchoredPosition = hitPreviewLocation / tank.crosshair.scaleFactor;


        // The aim ray starts orbitDistance ahead of the camera along its view, so nothing closer
        // than that is hit.
        Ray aimRay = new Ray(game.controls.cameras.activeCamera.transform.position + game.controls.cameras.activeCamera.transform.forward * tankGunController.tankCamera.orbitDistance, game.controls.cameras.activeCamera.transform.forward);
        if (Physics.Raycast(aimRay, out RaycastHit hitpoint, 1000))
        {
            tankGunController.locatedTargetPosition = hitpoint.point;
        }
        else
        {
            // With no hit, the target is 1000 units straight ahead of the camera.
            tankGunController.locatedTargetPosition = game.controls.cameras.activeCamera.transform.position + game.controls.cameras.activeCamera.transform.forward * 1000;
        }

        // Shows 0 once loading has reached reloadTime and otherwise the loaded fraction, e.g. 1.5
        // of 3 s gives 0.5.
        tank.reloadIndicator.fillAmount =
            tankGunController.loadingTime >= tankGunController.reloadTime
                ? 0
                : tankGunController.loadingTime / tankGunController.reloadTime;
    }

    void OnDisable()
    {
        // Pairs with the subscription made in Initialization.
        inputController.UnsubscribeButtonPressed(InputController_ButtonPressed);
    }

    void InputController_ButtonPressed(GameButton gameButton)
    {
        // The guard applies to every button, not only Attack.
        if (!tank.isInitialized || !tankGunController.CanFire() || tank.isDead || tank != game.assets.currentPlayerAsset)
        {
            return;
        }

        switch (gameButton)
        {
            case GameButton.Attack:
                tank.Shoot();
                tankGunController.Fire();
                break;

            case GameButton.Mount:
                tank.DismountFromMe();
                break;
        }
    }

    public override void StartControls()
    {
        base.StartControls();
        tank.StartControls();

        tankController.enabled = true;
        StartTankMode();

        if (tank.crosshair)
        {
            tank.crosshair.enabled = true;
        }
    }

    public override void StopControls()
    {
        base.StopControls();
        tank.StopControls();
        tankController.StopControls();

        StopTankMode();

        tankController.enabled = false;

        if (tank.crosshair)
        {
            tank.crosshair.enabled = false;
        }
    }

    public override void ControlsPlaymode()
    {
    }

    public override void OnRestoreSnapshot()
    {
        StopControls();
    }

    void StartTankMode()
    {
        game.controls.cameras.ChangeCamera(CameraType.PlayerTank);

        // The camera switch above happens even without a tank controller.
        if (!tankController)
        {
            return;
        }

        game.controls.cameras.playerCameraTank.currentTank = asset.transform;
        game.controls.cameras.playerCameraTank.currentTank.transform.position = asset.transform.position;

        tankController.StartControls();
        tankController.StartEngine();
    }

    void StopTankMode()
    {
        // Started on game, so the coroutine is tied to that object.
        if (game != null) game.StartCoroutine(HardstopTank());

        tankController.SetEngine(false);
        tankController.StopControls();
    }

    IEnumerator HardstopTank()
    {
        // Zero velocity, kinematic mode and infinite drag hold the tank still for HARD_STOP_DELAY;
        // then physics resumes with the saved drag.
        asset._rigidbody.velocity = Vector3.zero;
        asset._rigidbody.angularVelocity = Vector3.zero;

        asset._rigidbody.isKinematic = true;
        asset._rigidbody.drag = float.PositiveInfinity;

        yield return HARD_STOP_DELAY;
        asset._rigidbody.drag = assetDefaultDrag;
        asset._rigidbody.isKinematic = false;
    }
}
