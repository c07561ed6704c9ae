/*
 * Keeps a registry of camera rigs keyed by CameraType and makes sure only one is active at a time.
 * Initialization builds the dictionary from the inspector fields, initializes the rigs that are
 * TalnovoCamera instances, and starts on the World camera. ChangeCamera and OnSubstateChange
 * depend on it having run first, because the dictionary is created there. Each switch deactivates
 * every registered rig, activates the requested one, stores its Camera as activeCamera and raises
 * ChangedCamera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// OldCamera is null on the first switch, because activeCamera has not been set before
/// Initialization calls ChangeCamera.
/// </summary>
public class CameraChangedEventArgs : EventArgs
{
    public CameraChangedEventArgs(Camera oldCamera, Camera newCamera, CameraType newCameraType) {
        OldCamera = oldCamera;
        NewCamera = newCamera;
        NewCameraType = newCameraType;
    }

    public Camera OldCamera { get; }
    public Camera NewCamera { get; }
    public CameraType NewCameraType { get; }
}

public class Cameras : MonoBehaviour {
    Game game;

    public EditorCamera editorCamera;
    public PlayerCameraBirdview playerCameraBirdview;
    public PlayerCameraFirstperson playerCameraFirstperson;
    public PlayerCameraThirdperson playerCameraThirdperson;
    public PlayerCameraChopper playerCameraChopper;

    public RTC_MainCamera playerCameraTank;
    public RCC_Camera playerCameraCar;
    public PortraitCamera portraitCamera;

    public RenderTexture screenshotRenderTexture;

    public Camera activeCamera { get; set; }

    /// <summary>
    /// Keys are CameraType values cast to int. portraitCamera is not registered, so it is neither
    /// switched to nor deactivated here.
    /// </summary>
    Dictionary<int, MonoBehaviour> cameras;

    public event EventHandler<CameraChangedEventArgs> ChangedCamera;

    public void Initialization(Game game) {
        this.game = game;

        cameras = new Dictionary<int, MonoBehaviour>() {
            { (int)CameraType.World, editorCamera },
            { (int)CameraType.PlayerBirdView, playerCameraBirdview },
            { (int)CameraType.PlayerFirstPerson, playerCameraFirstperson },
            { (int)CameraType.PlayerThirdPerson, playerCameraThirdperson },
            { (int)CameraType.PlayerChopper, playerCameraChopper },
            { (int)CameraType.PlayerTank, playerCameraTank },
            { (int)CameraType.Car, playerCameraCar},
        };

        foreach (KeyValuePair<int, MonoBehaviour> item in cameras)
        {
            // Only entries deriving from TalnovoCamera are initialized; the tank and car cameras
            // are skipped unless they derive from it.
            TalnovoCamera talnovoCamera = item.Value as TalnovoCamera;
            if (talnovoCamera != null)
            {
                talnovoCamera.Initialization(game);
            }
        }

        ChangeCamera(CameraType.World);
    }

    public void OnSubstateChange() {
        // All cameras work in playmode. There is overlap between camera modules.
        // Therefore, always get the World camera when Editor becomes active.
        if (game.gui.guiSubState == GuiSubState.editorActive)
        {
            ChangeCamera(CameraType.World);
        }
    }

    void DisableCameras() {
        foreach (KeyValuePair<int, MonoBehaviour> item in cameras) {
            item.Value.gameObject.SetActive(false);
        }
    }

    public void ChangeCamera(CameraType cameraType) {
        int key = (int)cameraType;
        // A type with no entry leaves the current rig and activeCamera unchanged and raises no
        // event.
        if (!cameras.ContainsKey(key)) {
            return;
        }

        DisableCameras();

        Camera oldCamera = activeCamera;
        MonoBehaviour item = cameras[key];
        item.gameObject.SetActive(true);

        // The Camera is looked up on the rig or its children after activation, and a rig without
        // one sets activeCamera to null.
        activeCamera = item.GetComponentInChildren<Camera>();

        if (ChangedCamera != null) {
            ChangedCamera(this, new CameraChangedEventArgs(oldCamera, activeCamera, cameraType));
        }
        Game.game.controls.cursor.SetCursor();
    }
}
