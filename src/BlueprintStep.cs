using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One scripted tutorial step; the serialized fields are set per blueprint, and game and blueprint
/// are filled in later by Initialization.
/// </summary>
[System.Serializable]
public class BlueprintStep
{
    protected Game game;
    protected X_Blueprint blueprint;

    public enum Action
    {
        ClickNext, //Player needs to click "next"
        WaitTwoSecs, //Wait two seconds
        /// <summary>
        /// CreateAsset and DragAsset both finish on the createAsset hook, which the ghost sends on
        /// a successful snap.
        /// </summary>
        CreateAsset, //Player needs to create the asset defined in "targetAssetSlug"
        DragAsset,
        ClickPlay, //Player needs to click the play button
        ClickCreate, //Player needs to click the "Create" button
        RotateCamera, //Player needs to rotate the camera
        ZoomCamera, //Player needs to zoom the camera
        ScrollCamera, //Player needs to scroll the camera
        ScaleAsset, //Player needs to scale the asset defined in "targetAssetSlug"
        RotateAsset, //Player needs to rotate the asset defined in "targetAssetSlug"
        CloneAsset, //Player needs to clone the asset defined in "targetAssetSlug"
        ClickUndo, //Player needs to click the undo button
        ClickWipe, //Player needs to click the wipe button
        RemoveAsset, //Player needs to remove the asset defined in "targetAssetSlug"
        OpenCollection, //Player needs to click open the collection
        /// <summary>
        /// Only actions listed in CheckStep can finish a step; RotateCamera, ScaleAsset,
        /// RotateAsset, ClickUndo, ClickWipe and OpenCollection never do.
        /// </summary>
        PickupAssetInPlay //Player needs to pickup the asset defined in "targetAssetSlug" in a running game and return it to the game
    }

    public string text;
    public string nextButtonText;
    public Action action;
    public string targetAssetSlug;
    public Vector3 assetPosition;
    public Vector3 assetRotation;
    /// <summary>
    /// Run in array order at step start; must not be null, because StartStep loops over it without
    /// a check.
    /// </summary>
    public AdditionalCall[] additionalCalls;

    public enum AdditionalCall
    {
        ShowPlayButton, //Show the Play button in the editor
        HidePlayButton, //Hide the Play button in the editor
        ShowCollectionButton, //Show the collection button in the editor
        HideCollectionButton, //Hide the collection button in the editor
        ShowToolList, //Show the tool list of in front of the camera in the editor
        HideToolList, //Hide the tool list of in front of the camera in the editor
        LockCameraMovement, //Lock the camera movement in the editor
        EnableCameraMovement, //Enable the camera movement in the editor
        UnlockAsset, //Unlock the asset defined in "targetAssetSlug" and show it in the collection
        EndBlueprint //Completes the blueprint
    }

    public enum CameraGoTo
    {
        None, //Do not move the camera
        Ambassador, //Move the camera towards the ambassador
        AssetPosition, //Move the camera towards the position of the defined asset
        NextButton, //Move the camera towards the next button
        LastPlacedAsset //Move the camera towards the last placed asset
    }

    public CameraGoTo cameraGoTo;

    public enum ShowVignette
    {
        None, //disable the ring vignette
        Ambassador, //Show the vignette around the ambassador
        NewAsset, //Show the vignette around the newly placed asset
        LastPlacedAsset, //Show the vignette around the last placed asset
        PlayButton //Show the vignette around the "Play" button
    }

    public ShowVignette showVignette;
    public string customizedCall;

    /// <summary>
    /// Serialized steps may never run this constructor, so Initialization sets the same references
    /// again.
    /// </summary>
    public BlueprintStep(Game game, X_Blueprint blueprint)
    {
        this.game = game;
        this.blueprint = blueprint;
    }

    public void Initialization(Game game, X_Blueprint blueprint)
    {
        this.game = game;
        this.blueprint = blueprint;
    }

    /// <summary>
    /// Polled by the blueprint each frame; CheckHook records the hook name, which GetHook later
    /// compares to incoming events.
    /// </summary>
    public virtual void CheckStep()
    {
        // && binds tighter than ||, so each line pairs one action with its hook; CheckHook runs
        // only for the matching action, which records the awaited hook name.
        if (action == Action.ClickNext && blueprint.CheckHook("clickNext") ||
            action == Action.WaitTwoSecs && blueprint.CheckHook("waitTwoSecs") ||
            action == Action.CreateAsset && blueprint.CheckHook("createAsset") ||
            action == Action.DragAsset && blueprint.CheckHook("createAsset") ||
            action == Action.ClickPlay && blueprint.CheckHook("clickPlay") ||
            action == Action.ClickCreate && blueprint.CheckHook("clickCreate") ||
            action == Action.ZoomCamera && blueprint.CheckHook("zoomCamera") ||
            action == Action.ScrollCamera && blueprint.CheckHook("scrollCamera") ||
            action == Action.CloneAsset && blueprint.CheckHook("cloneAsset") ||
            action == Action.RemoveAsset && blueprint.CheckHook("removeAsset_" + targetAssetSlug) ||
            action == Action.PickupAssetInPlay && blueprint.CheckHook("pickupAsset"))
        {
            FinishStep();
            // Finish first, so the tip boxes are hidden before the next step shows its own.
            blueprint.NextStep();
        }
    }

    /// <summary>
    /// Order: additional calls, camera move, vignette, custom call, then the action's own UI; later
    /// steps may override earlier UI changes.
    /// </summary>
    public virtual void StartStep()
    {
        foreach (AdditionalCall a in additionalCalls)
        {
            DoAdditionalCall(a);
        }

        DoCameraGoTo(cameraGoTo);

        DoShowVignette(showVignette);

        blueprint.DoCustomizedCall(customizedCall);


        // RotateCamera and any other unlisted action reach default and throw, so they cannot be
        // used as step actions.
        switch (action)
        {
            case Action.ClickNext:
                game.gui.tutorial.tippBox.SetAndShowText(text);
                game.gui.tutorial.tippBox.SetNextButton(nextButtonText);
                break;
            case Action.ScrollCamera:
                // Icon index picks a gesture hint; handIcons must have at least five entries.
                game.gui.tutorial.exerciseBox.SetAndShowTextAndIcon(text, game.gui.tutorial.exerciseBox.handIcons[1], false);
                break;
            case Action.ZoomCamera:
                game.gui.tutorial.exerciseBox.SetAndShowTextAndIcon(text, game.gui.tutorial.exerciseBox.handIcons[2], false);
                break;
            case Action.CreateAsset:
                blueprint.CreateAssetGhost(targetAssetSlug, assetPosition, assetRotation);
                game.gui.tutorial.exerciseBox.SetAndShowTextAndIcon(text, blueprint.assetGhostIcon, true);
                // Throws if the target slug is not in the inventory, since the item lookup is not
                // null-checked.
                game.gui.tutorial.gestures.ShowGesture(game.gui.guiEditor.editorButtons.inventory.
                    GetInventoryItemBySlug(targetAssetSlug).transform);
                break;
            case Action.CloneAsset:
                game.gui.tutorial.exerciseBox.SetAndShowTextAndIcon(text, game.gui.tutorial.exerciseBox.handIcons[3], true);
                break;
            case Action.RemoveAsset:
                game.gui.tutorial.exerciseBox.SetAndShowTextAndIcon(text, game.gui.tutorial.exerciseBox.handIcons[4], true);
                break;
            case Action.DragAsset:
                // Needs an asset created in an earlier step, because lastCreatedAsset is used
                // without a null check.
                blueprint.CreateAssetGhost(blueprint.lastCreatedAsset.slug, assetPosition, assetRotation);
                break;
            case Action.WaitTwoSecs:
                // A fresh enumerator is passed to StopCoroutine, so an earlier wait started here
                // is not cancelled.
                game.StopCoroutine(HookForWaitTwoSecs());
                game.StartCoroutine(HookForWaitTwoSecs());
                break;
            case Action.ClickPlay:
                game.gui.tutorial.tippBox.SetAndShowText(text);
                game.gui.tutorial.tippBox.SetNextButton(nextButtonText);
                break;
            case Action.ClickCreate:
                game.gui.tutorial.tippBox.SetAndShowText(text);
                game.gui.tutorial.tippBox.SetNextButton(nextButtonText);
                break;
            // Nothing to show; the step waits only for the pickupAsset hook.
            case Action.PickupAssetInPlay:
                break;
            default:
                throw new System.ArgumentOutOfRangeException(action + " is not handled");
        }
    }

    void FinishStep()
    {
        game.gui.tutorial.tippBox.DisplayHide(false);
        game.gui.tutorial.exerciseBox.DisplayHide(false);
        game.gui.tutorial.gestures.DisplayHide(false);
        game.controls.selectAndDrag.SelectAsset(null);
    }

    /// <summary>
    /// Sends the hook to game.assets.blueprintAsset, which need not be this step's blueprint.
    /// </summary>
    IEnumerator HookForWaitTwoSecs()
    {
        yield return new WaitForSeconds(2);
        game.assets.blueprintAsset.GetHook("waitTwoSecs");
    }

    /// <summary>
    /// Moves the editor camera to a point with standard zoom; a missing target falls back to the
    /// world origin.
    /// </summary>
    void DoCameraGoTo(CameraGoTo goTo)
    {
        if (goTo == CameraGoTo.None)
        {
            return;
        }

        Vector3 final = Vector3.zero;

        switch (goTo)
        {
            // With no ambassador the camera goes to the origin.
            case CameraGoTo.Ambassador:
                if (blueprint.ambassadorAsCharacter)
                {
                    final = blueprint.ambassadorAsCharacter.transform.position;
                }
                break;
            case CameraGoTo.AssetPosition:
                final = assetPosition;
                break;
            case CameraGoTo.NextButton:
                final = game.gui.tutorial.tippBox.next.position;
                break;
            case CameraGoTo.LastPlacedAsset:
                if (blueprint.lastCreatedAsset)
                {
                    final = blueprint.lastCreatedAsset.transform.position;
                }
                else
                {
                    final = Vector3.zero;
                }
                break;
            default:
                throw new System.ArgumentOutOfRangeException(action + " is not handled");
        }

        game.controls.cameras.editorCamera.SmoothGoTo(final,
            Quaternion.identity, game.controls.cameras.editorCamera.standardZoom);
    }

    void DoShowVignette(ShowVignette v)
    {
        // Always hides first, so each step shows at most one vignette.
        game.gui.tutorial.tippVignette.Hide();

        if (v == ShowVignette.None)
        {
            return;
        }

        switch (v)
        {
            case ShowVignette.Ambassador:
                // Throws if there is no ambassador character, since it is not null-checked here.
                game.gui.tutorial.tippVignette.Show(blueprint.ambassadorAsCharacter.transform);
                break;
            case ShowVignette.LastPlacedAsset:
                if (blueprint.lastCreatedAsset)
                {
                    game.gui.tutorial.tippVignette.Show(blueprint.lastCreatedAsset.transform);
                }
                break;
            // Shows nothing; the vignette stays hidden.
            case ShowVignette.NewAsset:
                break;
            case ShowVignette.PlayButton:
                // The play button sits in a different GUI in play and edit sub-states; in other
                // sub-states nothing is shown.
                if (game.gui.guiSubState == GuiSubState.editorPlay)
                {
                    game.gui.tutorial.tippVignette.Show(game.gui.guiEditorPlay.editorPlayStopButton.center);
                }
                if (game.gui.guiSubState == GuiSubState.editorActive)
                {
                    game.gui.tutorial.tippVignette.Show(game.gui.guiEditor.editorButtons.handlerButtons.editorPlayButton.center);
                }
                break;
            default:
                throw new System.ArgumentOutOfRangeException(action + " is not handled");
        }


    }

    void DoAdditionalCall(AdditionalCall a)
    {
        switch (a)
        {
            case AdditionalCall.HideCollectionButton:
                game.gui.guiEditor.editorButtons.HideCollectionButton(true);
                break;
            case AdditionalCall.HidePlayButton:
                game.gui.guiEditor.editorButtons.handlerButtons.editorPlayButton.gameObject.SetActive(false);
                break;
            case AdditionalCall.HideToolList:
                game.gui.guiEditor.editorButtons.handlerButtons.toolList.gameObject.SetActive(false);
                break;
            case AdditionalCall.ShowCollectionButton:
                game.gui.guiEditor.editorButtons.HideCollectionButton(false);
                break;
            case AdditionalCall.ShowPlayButton:
                game.gui.guiEditor.editorButtons.handlerButtons.editorPlayButton.gameObject.SetActive(true);
                break;
            case AdditionalCall.ShowToolList:
                game.gui.guiEditor.editorButtons.handlerButtons.toolList.gameObject.SetActive(true);
                break;
            // Both flags are set together; each is read elsewhere by the camera controller.
            case AdditionalCall.LockCameraMovement:
                game.controls.GetComponent<CameraTouchController>().blockCameraControls = true;
                game.controls.GetComponent<CameraTouchController>().isBlocked = true;
                break;
            case AdditionalCall.EnableCameraMovement:
                game.controls.GetComponent<CameraTouchController>().blockCameraControls = false;
                game.controls.GetComponent<CameraTouchController>().isBlocked = false;
                break;
            case AdditionalCall.UnlockAsset:
                // Unlocks every loaded asset with the slug, so duplicates are all unlocked.
                foreach (X_Asset asset in game.assets.assets)
                {
                    if (asset.slug == targetAssetSlug)
                    {
                        asset.UnLock();
                    }
                }
                break;
            case AdditionalCall.EndBlueprint:
                Debug.Log("end 1");
                blueprint.EndBlueprint();
                break;
            default:
                throw new System.ArgumentOutOfRangeException(action + " is not handled");
        }
    }

}
