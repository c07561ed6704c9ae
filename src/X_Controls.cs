/*
 * Acts as the base control power for faction assets. Initialization registers it with the asset,
 * creates a gameplay controls canvas when a prefab is set, and records the starting height as
 * ground level. Loop runs ControlsPlaymode only while CheckControls passes, and sub-state changes
 * start or stop the interface for the current player's active controls. Equipping removes these
 * controls from the asset and unequipping adds them back. TryInteract dismounts, or else mounts or
 * talks to the nearest eligible asset in range.
 */
using UnityEngine;

public class X_Controls : X_Power
{
    [SerializeField] private ControlsInterface controlsInterfacePrefab;

    public ControlsInterface ControlsInterface
    {
        get; set;
    }

    protected X_FractionAsset fractionAsset;

    /// <summary>
    /// This height is recorded once at Initialization, and the grounded positions reuse it.
    /// </summary>
    protected float groundedY;
    protected float moveSpeed;
    private float INTERACT_RADIUS = 3f;
    private bool initialized;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
        // For a non-faction asset, initialized stays false, so CheckControls always fails.
        if (asset is X_FractionAsset fAsset)
        {
            fractionAsset = fAsset;
            fractionAsset.AddAssetControls(this);
            if (controlsInterfacePrefab)
            {
                ControlsInterface = game.controls.gameplayControls.AddGameplayControlsCanvas(controlsInterfacePrefab);
            }
            else
            {
                Debug.Log("No controls interface assigned (prefab).");
            }
            groundedY = asset.transform.position.y;
            initialized = true;
        }
    }

    public override void Loop()
    {
        base.Loop();
        if (!CheckControls())
        {
            return;
        }
        ControlsPlaymode();
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        // Only the current player's active controls react to sub-state changes.
        if (asset != game.assets.currentPlayerAsset || asset.activeControls != this)
        {
            return;
        }
        if (subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay)
        {
            StartControls();
        }
        else
        {
            StopControls();
        }
    }

    public override void OnEquip()
    {
        fractionAsset.RemoveAssetControls(this);
    }

    public override void OnUnequip()
    {
        fractionAsset.AddAssetControls(this);
    }

    /// <summary>
    /// Every check must pass: the controls are initialized, the asset is alive, it is the current
    /// player, these are its active controls, and the game is in a play sub-state.
    /// </summary>
    public virtual bool CheckControls()
    {
        if (!initialized)
        {
            return false;
        }
        if (asset.isDead)
        {
            return false;
        }
        if (asset != game.assets.currentPlayerAsset)
        {
            return false;
        }
        if (asset.activeControls != this)
        {
            return false;
        }
        if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
        {
            return false;
        }
        return true;
    }

    public virtual void ControlsPlaymode()
    {
    }

    public virtual void StartControls()
    {
        if (ControlsInterface)
        {
            ControlsInterface.SetPlayer(this);
            game.controls.gameplayControls.ActivateGameplayControls(ControlsInterface);
        }
    }

    public virtual void StopControls()
    {
        // Nothing to reset if no controls interface prefab was assigned, since ControlsInterface
        // is then null.
        if (ControlsInterface)
        {
            ControlsInterface.ResetButtons();
        }
    }

    public Vector3 GetGroundedPosition()
    {
        return new Vector3(asset.transform.position.x, groundedY, asset.transform.position.z);
    }

    public Vector3 GetGroundedPositionAddingMovementDirection()
    {
        // The offset is -25 × moveSpeed along the local z axis. With moveSpeed 0.2, the point is 5
        // units behind the grounded position.
        return GetGroundedPosition() + asset.transform.TransformDirection(0f, 0f, -25f * moveSpeed);
    }

    public Vector3 GetPositionXZ()
    {
        // This returns the position with its height set to zero.
        return new Vector3(asset.transform.position.x, 0f, asset.transform.position.z);
    }

    /// <summary>
    /// The priority is to unseat an asset mounted on this one, then to dismount this asset, and
    /// only then to look for the nearest asset to interact with.
    /// </summary>
    public void TryInteract()
    {
        if (asset.mountedAssetOnMe)
        {
            asset.mountedAssetOnMe.DismountMe();
            return;
        }

        if (fractionAsset == null)
        {
            return;
        }

        if (fractionAsset.mountedOnAssetOther)
        {
            // Dismount from whatever I'm mounted on
            fractionAsset.DismountFromMe();
            return;
        }

        // The overlap uses the collider radius, but candidates are ranked by the distance between
        // transform positions.
        Collider[] colliders = Physics.OverlapSphere(asset.transform.position, INTERACT_RADIUS, Controls.AssetLayerMask);
        float nearestDistance = Mathf.Infinity;
        X_Asset nearestAsset = null;
        PlayerAction.ActionType type = PlayerAction.ActionType.None;

        foreach (Collider collider in colliders)
        {
            X_Asset otherAsset = collider.gameObject.GetComponent<X_Asset>();
            if (otherAsset == null || otherAsset == asset)
            {
                continue;
            }

            float distance = Vector3.Distance(otherAsset.transform.position, asset.transform.position);
            // Only a strictly closer asset can replace the current choice, so on a tie the one
            // found first is kept.
            if (distance >= nearestDistance)
            {
                continue;
            }

            bool hasDialogue = otherAsset.DialogueData != null && otherAsset.dialogueNotification != null;
            bool hasUnreadDialogue = hasDialogue && !otherAsset.DialogueData.HasDialogueBeenRead;
            bool hasMountAction = otherAsset is X_FractionAsset && otherAsset.HasPlayerAction(PlayerAction.ActionType.Mount);

            // Dialogue wins when it is unread or when no mount is offered. With read dialogue and
            // a mount action, the asset is mounted.
            if (hasDialogue && (hasUnreadDialogue || !hasMountAction))
            {
                type = PlayerAction.ActionType.Dialogue;
            }
            else if (hasMountAction)
            {
                type = PlayerAction.ActionType.Mount;
            }
            else
            {
                // An asset with neither dialogue nor a mount action never becomes the nearest
                // choice.
                continue;
            }

            nearestAsset = otherAsset;
            nearestDistance = distance;
        }

        // The type always belongs to the nearest accepted asset. When none was found, the type
        // stays None and nothing happens.
        switch (type)
        {
            case PlayerAction.ActionType.Mount:
                fractionAsset.RequestMount((X_FractionAsset)nearestAsset);
                break;
            case PlayerAction.ActionType.Dialogue:
                fractionAsset.StartDialogue(nearestAsset);
                break;
        }
    }
}
