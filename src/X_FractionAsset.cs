/*
 * Adds a faction to an asset, stored as a serialized value that CustomFraction can override, plus
 * a floating faction circle, a list of controls, riding other assets, dialogue and damage dealing
 * mirrored to the network. Mounting keeps two links in step: mountedOnAssetOther on the rider and
 * mountedAssetOnMe on the mount. Mount sets both, Dismount clears the rider's link, and
 * DismountFromMe and OnRestoreSnapshot clear the mount's. While mounted, LateUpdate pins the rider
 * to the mount each frame and TakeDamage ignores hits. Initialization and OnRestoreSnapshot
 * register the asset in the game's faction list, and Recycle removes it.
 */
using System.Collections.Generic;
using Talnovo.DialogueSystem;
using Talnovo.Multiplayer;
using Talnovo.UI;
using UnityEngine;

public class X_FractionAsset : X_Asset
{                    

///==== DECLARATION ====
 
    private FractionCircle fractionCircle { get; set; }

    [SerializeField] 
    public Fraction fraction;

    public bool isPlayable;

    #region Properties
    
    public Fraction InitialFraction { get { return fraction; } }
    
    public Fraction? CustomFraction { get; set; }
    
    /// <summary>
    /// CustomFraction wins when set; Recycle clears it.
    /// </summary>
    public Fraction Fraction { get { return CustomFraction != null ? (Fraction) CustomFraction : fraction; } }

    /// <summary>
    /// The asset this one rides; null when not mounted.
    /// </summary>
    public X_FractionAsset mountedOnAssetOther { get; set; }

    #endregion

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);
        game.assets.AddToFractionAssetsList(this);
    }

    public void SetCustomFaction(Fraction faction)
    {
        CustomFraction = faction;
        // Recolours the circle after the override is set, so it shows the new faction.
        fractionCircle.SetColor();
    }
    
    public override void OnEquip()
    {
        base.OnEquip();
        fractionCircle.Hide();
    }

    private void InitializeFactionCircle()
    {
        fractionCircle = Instantiate(Game.game.assets.teamCirclePrefab).GetComponent<FractionCircle>();
        fractionCircle.Initialize(this);
        UpdateSelectionCircle();
    }

    public override void Recycle()
    {
        base.Recycle();
        game.assets.RemoveFromFractionAssetsList(this);
        game.assets.RemoveFromPlayableAssetsList(this);
        CustomFraction = null;
        isPlayable = false;
    }

    // LateUpdate() - Called every frame
    private void LateUpdate()
    {
        // LateUpdate runs after every Update, so the rider follows the mount's position from this
        // frame.
        EquipmentUpdate();
        MountedUpdate();
    }

    public void AddAssetControls(X_Controls controls)
    {
        assetControls.Add(controls);
        // The first controls added become active at index 0.
        if (activeControls == null)
        {
            SetActiveControls(0);
        }
        
        // In the editor, outside loading and with no current player, this asset is handed to the
        // routine that makes a first asset playable.
        if (!game.sceneController.IsLoading() && game.gui.IsEditorMode)
        {
            if (game.assets.currentPlayerAsset == null)
            {
                StartCoroutine(PhotonPlayers.FirstAssetPlayableEditorRoutine(this));
            }
        }

        UpdateSelectionCircle();
    }

    public void RemoveAssetControls(X_Controls controls)
    {
        assetControls.Remove(controls);
        if (assetControls.Count == 0)
        {
            // With controls left, the most recently added one becomes active; with none, active
            // controls become null.
            SetActiveControls(null);
        }
        else
        {
            SetActiveControls(assetControls.Count - 1);
        }
    }

    public override void OnSubStateChange(GuiSubState subState)
    {
        base.OnSubStateChange(subState);
        UpdateSelectionCircle();
    }

    public void UpdateSelectionCircle()
    {
        if (!fractionCircle)
        {
            InitializeFactionCircle();
        }
        fractionCircle.UpdateState();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        game.assets.RemovePlayerAsset(this);
        fractionCircle?.OnRemove();
    }

    public bool IsMountedOnOther()
    {
        return mountedOnAssetOther != null;
    }

    public void RequestMount(X_FractionAsset toMountOn)
    {
        //only characters can mount, and neither asset may already be mounted, dead or playable
        if (!characterAsset || toMountOn.isDead || IsMountedByOther() || IsMountedOnOther() || toMountOn.isPlayable || toMountOn.IsMountedByOther()) return;

        // Only the owning client sends the mount request.
        if (networking.isMine) networking.syncOwnership.Mount(toMountOn.id);
    }
   
    public void Mount(X_FractionAsset toMountOn)
    {
        //mount to new asset
        mountedOnAssetOther = toMountOn;
        // Both links are set together so each side can find the other.
        mountedOnAssetOther.mountedAssetOnMe = this;

        foreach (var power in powers.powers)
        {
            power.OnMount();
        }

        characterAsset.Reset();
        // The master hands the mount to the rider's owner.
        if (PhotonNetwork.isMasterClient) toMountOn.networking.syncOwnership.TransferOwnership(networking.photonView.Owner);
    }

    public virtual void DismountFromMe()
    {
        if (!mountedAssetOnMe) return;
        
        // The rider's Dismount runs first, then the mount clears its own link.
        mountedAssetOnMe.Dismount(this, true);
        mountedAssetOnMe = null;        
    }

    public virtual void DismountMe()
    {
        if (!mountedOnAssetOther) return;
        
        // The link is cleared only after Dismount, which still reads mountedOnAssetOther.
        Dismount(mountedOnAssetOther, true);
        mountedOnAssetOther = null;
    }

    protected virtual void Dismount(X_Asset toDismountFrom, bool setAtDismountPosition)
    {
        //dismount from old asset
        foreach (var power in powers.powers)
        {
            power.OnDismount();
        }

        // Reads mountedOnAssetOther rather than the parameter, so the link must still be set here.
        // The master gives the rider the mount's owner and returns the mount to the scene.
        if (networking.isMine) networking.syncOwnership.Dismount();
        if (PhotonNetwork.isMasterClient)
        {
            //Also transfers ownership to mount owner, in case mounted assets have different owners.
            networking.syncOwnership.TransferOwnership(mountedOnAssetOther.networking.owner);
            mountedOnAssetOther.networking.syncOwnership.TransferOwnershipToScene();
        }

        if (setAtDismountPosition)
        {
            var dismountTransform = toDismountFrom.transform;
            if (toDismountFrom.anatomy.dismount)
            {
                dismountTransform = toDismountFrom.anatomy.dismount;
            }

            //set at dismount position
            gameObject.transform.position = GetFreeSpawnpoint(dismountTransform.position, toDismountFrom.IsGrounded());
            gameObject.transform.rotation = dismountTransform.rotation * Quaternion.Euler(0, 180, 0);
        }
        
        //Needs to be at instantiated script, as base class for asset does not have start/dismount animations
        if (IsMountedOnOther() && !mountedOnAssetOther.isDead && mountedOnAssetOther.gameObject.activeInHierarchy)
        {
            // The dismount coroutine runs on the mount only while it is alive and active.
            toDismountFrom.StartCoroutine(toDismountFrom.OnDismountFrom());
        }
        
        mountedOnAssetOther = null;
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();
        
        if (mountedOnAssetOther)
        {
            //Dismount without animation
            Dismount(mountedOnAssetOther, false);
        }
        mountedAssetOnMe = null;
        
        game.assets.AddToFractionAssetsList(this);
        // Playable assets also rejoin the playable list.
        if (isPlayable)
        {
            game.assets.AddToPlayableAssetsList(this);
        }
    }

    // OTHER METHODS
    private void MountedUpdate()
    {
        if (!mountedOnAssetOther) return;

        var finalMountTransform = mountedOnAssetOther.anatomy.bodyCenter;
        if (mountedOnAssetOther.anatomy.mount)
        {
            finalMountTransform = mountedOnAssetOther.anatomy.mount;
        }
        else
        {
            // Without a mount point the rider is scaled to zero and sits at the body centre.
            transform.localScale = Vector3.zero;
        }
        
        transform.position = finalMountTransform.position;
        // The 180° yaw turns the rider the same way as the dismount rotation.
        transform.rotation = finalMountTransform.rotation * Quaternion.Euler(0, 180, 0);
    }

    public override void TakeDamage(float damage, string attackType = "none", X_FractionAsset damageMaker = null)
    {
        // Cancel hit attempt if the damage is dealt by a friendly asset (damagemaker is for enemies and equipped player)
        if (damageMaker && damageMaker.Fraction == Fraction) return;
        
        //Cancel hit attempt if the asset is player and is mounted
        if (mountedOnAssetOther) return;

        base.TakeDamage(damage, attackType, damageMaker);
    }

    public void DoInteractiveAction(PlayerAction.ActionType actionType, X_FractionAsset assetToInteractWith)
    {
        // Action types other than dialogue and mount are ignored.
        switch (actionType)
        {
            case PlayerAction.ActionType.Dialogue:
            {
                StartDialogue(assetToInteractWith);
                break;
            }
            
            case PlayerAction.ActionType.Mount:
            {
                RequestMount(assetToInteractWith);
                break;
            }
        }
    }

    public override void OnDead()
    {
        base.OnDead();
        StopDialogue();

        if (mountedAssetOnMe)
        {
            // A rider on a dead mount is dismounted and placed at the dismount point.
            mountedAssetOnMe.Dismount(this, true);
         
        }
    }

    public virtual void StartDialogue(X_Asset asset)
    {
        // Returns when the asset is null or has no dialogue notification.
        if (asset?.dialogueNotification == null) return;
            
        game.gui.GetDialogue().Show();
        var dialogue = game.gui.GetDialogue().GetDialogue();
        dialogue.StartDialogue(asset);
    }

    private void StopDialogue() {
        Dialogue currentDialogue = game.gui.GetDialogue().GetDialogue();
        // Only a dialogue whose other side is this asset is stopped.
        if (currentDialogue.otherAsset == this) {
            currentDialogue.StopDialogue();
        }
    }

    public bool IsMountedByOther()
    {
        return mountedAssetOnMe != null;
    }

    public virtual void DoCustomAction()
    {
        // override this method for custom action
    }
    
    public void DealDamage(X_Asset hitAsset, float damage, Vector3 direction, bool projectile, float force)
    {
        if (!hitAsset) return;

        // The damage is credited to this asset's character.
        hitAsset.TakeDamage(damage, "none", characterAsset);
        // Characters and invincible assets are never pushed.
        if (!hitAsset.characterAsset && !hitAsset.invincible)
        {
            if (projectile)
            {
                // Projectile push also scales with damage: damage 10 and force 5 give magnitude 50
                // along a unit direction.
                hitAsset._rigidbody?.AddForce(direction * damage * force);
            }
            else
            {
                hitAsset._rigidbody?.AddForce(direction * force);
            }
        }
        hitAsset.PlaySound("getattacked");

        //Send the DealDamage rpc if the attack was done by the player and not controlled by the server
        if (networking.isMine) networking.syncAttack.DealDamage(hitAsset.id, damage, direction, projectile, force);
    }

    public void DealDamage(int hitAssetID, float damage, Vector3 direction, bool projectile, float force)
    {
        // An id that resolves to null ends in the guard of the other overload, with no effect.
        var hitAsset = Game.game.assets.GetAssetById(hitAssetID);
        DealDamage(hitAsset, damage, direction, projectile, force);
    }

    public bool IsFirstPerson()
    {
        // First person needs a first-person model with a weapon, and that model must be active.
        return _animation.modelFirstperson && _animation.modelFirstperson.GetWeaponFirstperson() && _animation.modelFirstperson.gameObject.activeSelf;
    }
}
