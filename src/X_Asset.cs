/*
 * Builds the runtime side of a placeable game object: editor flags, physics, size-scaled weight
 * and hitpoints, skins, control schemes, powers, dialogue notifications and hook lists.
 * Initialization runs BasicInitialization before the base initialization, which fetches the
 * rigidbody, collider, animation, anatomy and audio components, starts power loading and builds
 * action notes and skins; it then records the starting rotation and the three scale vectors.
 * Recycle and OnRestoreSnapshot reset that state so the object can be reused or rewound. Each
 * frame Update runs the subclass hook, the editor off-screen deletion check and a lerp of
 * localScale toward targetScale, and LateUpdate pins a docked asset to its equipment holder. Size
 * changes go through createdScale, which sets scaleMultiplier and with it Weight, MaxHitpoints and
 * the rigidbody mass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talnovo.DialogueSystem;
using Talnovo.Multiplayer;
using Talnovo.UI;
using JetBrains.Annotations;
using UnityEngine;

public class X_Asset : X_Item
{
    /// <summary>
    /// SetLayer skips any child already on this layer, so first-person weapon models keep their own
    /// layer when the asset switches between the asset layer and the drag layer.
    /// </summary>
    private const int FIRST_PERSON_WEAPON_LAYER = 24;

    public enum EquipType
    {
        None,
        Handgrab,
        Stack,
        Slingshot,
        Spawner
    }

    public bool draggable = true;
    public bool selectable = true;
    public bool moveable = true;
    public bool removable = true;
    public bool scaleable = true;
    public bool rotatable = true;

    /// <summary>
    /// ScaleRelatively keeps createdScale between startScale / 3 and startScale * 3 on every axis.
    /// </summary>
    private float minMaxScale = 3f;

    [SerializeField] public float weight = 1f;
    [SerializeField] public float _hitpoints = 100f;

    public Skin activeSkin { get; set; }
    /// <summary>
    /// Filled by CreateSkins: entry 0 is the renderer's original texture with mainColor, followed
    /// by the inspector skins in order. It stays null when the asset has no X_Asset_Animation.
    /// </summary>
    public List<Skin> assetSkins { get; set; }
    [HideInInspector] public int performanceImpactRating;

    [HideInInspector] public List<X_Controls> assetControls = new List<X_Controls>();
    public Color mainColor;

    public float InitialWeight => weight;
    public float InitialMaxHitpoints => _hitpoints;

    /// <summary>
    /// When set, these replace the inspector values inside Weight and MaxHitpoints, but the result
    /// is still multiplied by scaleMultiplier.
    /// </summary>
    public float? CustomWeight { get; set; }
    public int? CustomMaxHitpoints { get; set; }

    /// <summary>
    /// scaleMultiplier is createdScale.x / startScale.x. For example, weight 1 on an asset scaled
    /// to twice its starting x gives 2. A non-moveable asset has weight forced to float.MaxValue in
    /// Initialization, unless CustomWeight is set.
    /// </summary>
    public float Weight => (CustomWeight ?? weight) * scaleMultiplier;
    /// <summary>
    /// CustomMaxHitpoints is an int and is widened to float here. For example, _hitpoints 100 at
    /// half the starting size gives 50.
    /// </summary>
    public float MaxHitpoints => (CustomMaxHitpoints ?? _hitpoints) * scaleMultiplier;
    public string Name => name;
    /// <summary>
    /// Set back to MaxHitpoints on initialization, on Recycle, on every GUI sub-state change and
    /// whenever SetCreatedScale runs.
    /// </summary>
    public float CurrentHitpoints { get; set; }

    public float spawningCounter { get; set; }
    public bool isInitialized { get; set; }
    public bool isBlockedToEquip { get; set; }
    public bool isEquipped { get; set; }
    public bool isPooled { get; set; }
    public bool isSelected { get; set; }
    public bool isOverPotentialEquipment { get; set; }
    public bool isInStack { get; set; }
    public bool isSmalledDown { get; set; }
    public bool invincible;
    public bool hideInInventory;
    public bool getAlwaysCharged;
    /// <summary>
    /// TakeDamage ignores any hit whose attackType matches one of these strings exactly.
    /// </summary>
    public string[] immunities;
    /// <summary>
    /// Slugs that CreatePowers resolves to X_Power items and adds in array order.
    /// </summary>
    public string[] startingPowers;
    public EquipType[] equipTypes;
    public Loot[] allLoot;
    public PlayerAction[] playerActions;
    public Skin[] skins;
    public bool isDead;
    /// <summary>
    /// Captured once in Initialization and reapplied by Recycle.
    /// </summary>
    private Quaternion startRotation;
    /// <summary>
    /// Accumulates rotation deltas in RotateRelatively until they exceed the grid's snap angle.
    /// </summary>
    private float rotationSnapping;
    /// <summary>
    /// Taken from this GameObject by BasicInitialization, which also reads its material. Recycle,
    /// OnRestoreSnapshot and GetBoundsMagnitude use it directly, so a Collider must be present.
    /// </summary>
    private Collider _collider { get; set; }
    public Collider Collider => _collider;
    public X_Asset_Powers powers { get; set; }
    public X_Asset_Anatomy anatomy { get; set; }
    public X_Asset_Animation _animation { get; set; }
    private X_Asset_Audio _audio { get; set; }
    public X_CharacterAsset characterAsset { get; set; }
    public X_Asset_Networking networking { get; set; }
    public Rigidbody _rigidbody { get; set; }

    public List<PowerTargetLine> targetLines { get; set; }

    public ActionNote actionNote { get; set; }
    public ActionNoteHelper actionNoteHelper { get; set; }
    public SkinNote skinNote { get; set; }

    public float defaultDynamicFriction { get; set; }
    public float defaultStaticFriction { get; set; }
    public RigidbodyConstraints defaultRigidbodyConstraints { get; set; }

    public X_FractionAsset mountedAssetOnMe { get; set; }

    /// <summary>
    /// startScale is the scale at initialization and the baseline for both scaleMultiplier and the
    /// ScaleRelatively clamp. createdScale is the size chosen in the editor. targetScale is what
    /// Scaling lerps toward each frame; it can differ from createdScale while SmallAssetDown has
    /// shrunk the asset or while it is docked.
    /// </summary>
    public Vector3 startScale { get; set; }
    public Vector3 createdScale { get; set; }
    public Vector3 targetScale { get; set; }

    /// <summary>
    /// TakeDamage sets damageTaker on the attacker to the asset it hit and sets currentDamageMaker
    /// on the victim. Recycle and OnRestoreSnapshot clear both.
    /// </summary>
    public X_Asset damageTaker { get; set; }
    public X_FractionAsset currentDamageMaker { get; set; }

    public X_Controls activeControls { get; set; }
    public X_Controls_Joystick_Firstperson activeControlsJoystick { get; set; }

    public X_FractionAsset FractionAsset { get; private set; }
    public X_CharacterAsset CharacterAsset { get; private set; }

    /// <summary>
    /// In this class Core.TriggerHooks is called only for onInitialization, onRemove,
    /// onTriggerEnter and onCollisionEnter.
    /// </summary>
    [HideInInspector] public List<ActionHook> onInitialization = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onRemove = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onTriggerEnter = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onCollisionEnter = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onDie = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onEquip = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onUnequip = new List<ActionHook>();
    [HideInInspector] public List<ActionHook> onBeingEquippedToHolder = new List<ActionHook>();

    /// <summary>
    /// Only the x axis feeds this ratio. Recycle resets it to 1 and SetCreatedScale recomputes it.
    /// </summary>
    protected float scaleMultiplier = 1f;

    [HideInInspector] public GameObject attackPrefab;

    public DialogueData DialogueData { get; set; }
    public DialogueNotification dialogueNotification { get; set; }
    public float minY;
    public ParticleSystem impactParticleSystem;
    public float triggerOnImpactMagnitude = 8f;

    public override void Initialization(Game game, int id = -1)
    {
        // Cleared first so Update skips all per-frame work while the components are being wired;
        // the last line of this method sets it back.
        isInitialized = false;
        this.game = game;
        BasicInitialization();
        base.Initialization(game, id);

        // RigidbodyInitialization has already given a non-moveable body mass 5. The next block
        // replaces that with Weight, which is float.MaxValue here unless CustomWeight is set.
        if (!moveable)
        {
            weight = float.MaxValue;
        }

        if (_rigidbody != null)
        {
            _rigidbody.mass = Weight;
        }

        Core.TriggerHooks(onInitialization);
        CurrentHitpoints = MaxHitpoints;
        startRotation = transform.rotation;
        // All three vectors start equal to the current localScale, so Scaling has nothing to lerp
        // until something changes targetScale.
        startScale = transform.localScale;
        createdScale = startScale;
        targetScale = startScale;
        anatomy.SetCachedMaxWidthBounds();
        FractionAsset = GetComponent<X_FractionAsset>();
        CharacterAsset = GetComponent<X_CharacterAsset>();
        activeControlsJoystick = GetComponent<X_Controls_Joystick_Firstperson>();
        // Keeps the RGB values and forces the color fully opaque. DropLoot passes this color on to
        // dropped goodies.
        mainColor = new Color(mainColor.r, mainColor.g, mainColor.b, 1f);
        CheckIfNeedsNotificationAndAdd();
        isInitialized = true;
    }

    /// <summary>
    /// Adds a notification only when there is dialogue with at least one bubble and none is shown
    /// yet. Removes one only when DialogueData is null while a notification exists. Any other
    /// combination leaves things unchanged.
    /// </summary>
    public void CheckIfNeedsNotificationAndAdd()
    {
        if (DialogueData != null && DialogueData.dialogueBubbleData.Count > 0 && dialogueNotification == null)
        {
            game.gui.GetDialogueNotifications().AddNotification(this);
        }
        else if (DialogueData is null && dialogueNotification != null)
        {
            game.gui.GetDialogueNotifications().RemoveNotification(dialogueNotification);
        }
    }

    /// <summary>
    /// Returns the asset to a reusable state. scaleMultiplier goes back to 1 before
    /// CurrentHitpoints is refilled, so hitpoints reflect the unscaled maximum. localScale and
    /// targetScale both jump to startScale, so Scaling does not animate the shrink. ApplySkin(0)
    /// needs assetSkins to have been built.
    /// </summary>
    public override void Recycle()
    {
        base.Recycle();
        dockedAtEquipmentHolderScaleFactor = 0f;
        dockedAtEquipmentHolder = null;
        isInStack = false;
        scaleMultiplier = 1f;
        CurrentHitpoints = MaxHitpoints;
        transform.localScale = startScale;
        targetScale = startScale;
        NotifyInitialRotation(startRotation);
        if (_rigidbody != null)
        {
            _rigidbody.velocity = Vector3.zero;
        }

        powers.RemoveAllPowers();
        isDead = false;
        anatomy.Recycle();
        _collider.enabled = true;
        assetControls = new List<X_Controls>();
        currentDamageMaker = null;
        damageTaker = null;
        ApplySkin(0);
        if (_animation.muzzleFlash)
        {
            _animation.muzzleFlash.Hide();
        }

        if (_animation.modelFirstperson && _animation.modelFirstperson.GetWeaponFirstperson())
        {
            if (_animation.modelFirstperson.GetWeaponFirstperson().muzzleFlash)
            {
                _animation.modelFirstperson.GetWeaponFirstperson().muzzleFlash.Hide();
            }
        }

        // The notification is removed from the GUI, but the dialogueNotification property itself
        // is not cleared here.
        DialogueData = null;
        if (dialogueNotification != null)
        {
            game.gui.GetDialogueNotifications().RemoveNotification(dialogueNotification);
        }
    }

    /// <summary>
    /// Unlike Recycle, this keeps the powers and lets each one restore itself, and it leaves
    /// hitpoints, scale and skin alone. Dialogue is marked unread again.
    /// </summary>
    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();
        anatomy?.Recycle();
        _animation?.OnRestoreSnapshot();
        foreach (var power in powers.powers)
        {
            power.OnRestoreSnapshot();
        }

        currentDamageMaker = null;
        damageTaker = null;
        _collider.enabled = true;
        if (_animation != null)
        {
            if (_animation.muzzleFlash)
            {
                _animation.muzzleFlash.Hide();
            }

            if (_animation.modelFirstperson && _animation.modelFirstperson.GetWeaponFirstperson())
            {
                if (_animation.modelFirstperson.GetWeaponFirstperson().muzzleFlash)
                {
                    _animation.modelFirstperson.GetWeaponFirstperson().muzzleFlash.Hide();
                }
            }
        }

        anatomy?.SetCachedMaxWidthBounds();
        if (DialogueData != null)
        {
            DialogueData.HasDialogueBeenRead = false;
        }
    }

    /// <summary>
    /// Keeps any controls already chosen. Otherwise it picks the first power that is an X_Controls,
    /// in the order of powers.powers, and leaves activeControls null if there is none.
    /// </summary>
    public void SetSomeCurrentControls()
    {
        if (activeControls != null)
        {
            return;
        }

        foreach (var power in powers.powers)
        {
            if (power is X_Controls)
            {
                activeControls = power as X_Controls;
                break;
            }
        }
    }

    /// <summary>
    /// Order matters: _animation must be fetched before CreateSkins reads its renderer. Powers load
    /// in a coroutine that may span several frames, so actions and skins are built before all
    /// starting powers exist.
    /// </summary>
    protected virtual void BasicInitialization()
    {
        SetLayer(Controls.AssetLayer);
        RigidbodyInitialization();
        _collider = GetComponent<Collider>();
        defaultDynamicFriction = _collider.material.dynamicFriction;
        defaultStaticFriction = _collider.material.staticFriction;

        _animation = GetComponentInChildren<X_Asset_Animation>();
        _animation?.Initialization(this, game);

        anatomy = GetComponentInChildren<X_Asset_Anatomy>();
        anatomy?.Initialization(game, this);
        
        characterAsset = GetComponent<X_CharacterAsset>();
        _audio = GetComponentInChildren<X_Asset_Audio>();
        _audio?.Initialization(this);
        
        StartCoroutine(CreatePowers());
        CreateActions();
        CreateSkins();
    }

    private void CreateActions()
    {
        // Adds one action note per entry. Duplicate entries produce duplicate notes.
        foreach (var playerAction in playerActions)
        {
            game.gui.interactives.actionNotes.AddActionNote(this, playerAction);
        }
    }

    /// <summary>
    /// Returns early without an animation component, leaving assetSkins null. For example, two
    /// inspector skins give a list of three, with index 0 the original texture.
    /// </summary>
    private void CreateSkins()
    {
        if (!_animation)
        {
            return;
        }

        assetSkins = new List<Skin>();
        var skinOriginal = new Skin
        {
            texture = _animation.mainRenderer.material.mainTexture,
            color = mainColor
        };
        assetSkins.Add(skinOriginal);
        if (skins.Length > 0)
        {
            foreach (var additionalSkin in skins)
            {
                assetSkins.Add(additionalSkin);
            }
        }

        ApplySkin(0);
    }

    /// <summary>
    /// bounds.max is a world-space corner, so the result is that corner's distance from the world
    /// origin and changes as the asset moves. A corner at (3, 4, 0) gives 5.
    /// </summary>
    public float GetBoundsMagnitude()
    {
        return _collider.bounds.max.magnitude;
    }

    /// <summary>
    /// A non-draggable body is kinematic. A non-moveable one gets mass 5 and frozen rotation. The
    /// constraints are captured after these changes, and StopDragging restores them.
    /// </summary>
    protected virtual void RigidbodyInitialization()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.isKinematic = !draggable;
        _rigidbody.mass = moveable ? _rigidbody.mass : 5f;
        _rigidbody.freezeRotation = !moveable;
        defaultRigidbodyConstraints = _rigidbody.constraints;
    }

    public virtual void OnClick()
    {
    }

    /// <summary>
    /// Returns the last index whose entry equals activeControls. When activeControls is null,
    /// absent, or the list is empty, the result is 0, the same value as a match at the first entry.
    /// </summary>
    public int GetActiveControlsIndex()
    {
        int currentIndex = 0;
        for (int index = 0; index < assetControls.Count; index++)
        {
            if (assetControls[index] == activeControls)
            {
                currentIndex = index;
            }
        }

        return currentIndex;
    }

    /// <summary>
    /// Wraps to the start. For example, with three controls and index 2 active, 3 becomes 0. The
    /// list needs at least one entry, because SetActiveControls indexes it directly.
    /// </summary>
    public void ChooseNextControls()
    {
        var currentIndex = GetActiveControlsIndex();
        currentIndex++;
        if (currentIndex >= assetControls.Count)
        {
            currentIndex = 0;
        }

        SetActiveControls(currentIndex);
    }

    public void SetActiveControls(int index)
    {
        activeControls = assetControls[index];
    }

    public void SetActiveControls(X_Controls c)
    {
        activeControls = c;
    }

    /// <summary>
    /// Wraps with modulo. For example, with three skins, index 2 goes to 0.
    /// </summary>
    public void ChooseNextSkin()
    {
        var index = GetActiveSkinIndex();
        index = (index + 1) % assetSkins.Count;
        ApplySkin(index);
    }

    /// <summary>
    /// assetSkins must hold at least one entry, which CreateSkins guarantees once it has run, since
    /// modulo by zero throws.
    /// </summary>
    public Skin GetCurrentSkin()
    {
        var index = GetActiveSkinIndex();
        index = index % assetSkins.Count;
        return assetSkins[index];
    }

    public Skin GetNextSkin()
    {
        var index = GetActiveSkinIndex();
        index = (index + 1) % assetSkins.Count;
        return assetSkins[index];
    }

    /// <summary>
    /// Returns the first index that compares equal with ==. An activeSkin set through
    /// ApplySkin(Skin) that is not in the list reports 0, as does a null list.
    /// </summary>
    public int GetActiveSkinIndex()
    {
        if (assetSkins is null)
        {
            return 0;
        }

        for (var index = 0; index < assetSkins.Count; index++)
        {
            if (assetSkins[index] == activeSkin)
            {
                return index;
            }
        }

        return 0;
    }

    /// <summary>
    /// Out-of-range indexes are clamped rather than rejected. With three skins, 5 becomes 2 and -1
    /// becomes 0. Only the texture reaches the material; the skin's color is left for skinNote to
    /// pick up.
    /// </summary>
    public void ApplySkin(int index)
    {
        index = Mathf.Clamp(index, 0, assetSkins.Count - 1);
        activeSkin = assetSkins[index];
        _animation.mainRenderer.material.SetTexture("_MainTex", activeSkin.texture);
        if (skinNote)
        {
            skinNote.RefreshColor();
        }
    }

    /// <summary>
    /// The skin need not be in assetSkins. If it is not, GetActiveSkinIndex later reports 0.
    /// </summary>
    public void ApplySkin(Skin skin)
    {
        activeSkin = skin;
        _animation.mainRenderer.material.SetTexture("_MainTex", activeSkin.texture);
        if (skinNote)
        {
            skinNote.RefreshColor();
        }
    }

    /// <summary>
    /// Makes the body kinematic for one frame and then dynamic again, resetting the inertia tensor
    /// each time, before resetting the character. Without a rigidbody it only clears the mount and
    /// skips the character reset.
    /// </summary>
    public IEnumerator OnDismountFrom()
    {
        mountedAssetOnMe = null;
        if (!_rigidbody)
        {
            yield break;
        }

        _rigidbody.ResetInertiaTensor();
        _rigidbody.isKinematic = true;
        yield return null;
        _rigidbody.ResetInertiaTensor();
        _rigidbody.isKinematic = false;
        characterAsset?.Reset();
    }

    /// <summary>
    /// Both overloads do nothing when the asset has no X_Asset_Audio.
    /// </summary>
    public void PlaySound(string soundName)
    {
        if (!_audio)
        {
            return;
        }

        _audio.PlaySound(soundName);
    }

    public void PlaySound(string soundName, SoundBundle[] bundles)
    {
        if (!_audio)
        {
            return;
        }

        _audio.PlaySound(soundName, bundles);
    }

    public void UnloadAudio()
    {
        if (!_audio)
        {
            return;
        }

        _audio.UnloadAudioClips();
    }

    private EquipmentHolder dockedAtEquipmentHolder;
    private float dockedAtEquipmentHolderScaleFactor;

    /// <summary>
    /// The factor ties this asset's size to the holder's. For example, createdScale.x 1 on a holder
    /// of x-scale 2 gives 0.5, and if the holder later grows to 4, EquipmentUpdate targets 2 on
    /// every axis. Recycle undoes the docking.
    /// </summary>
    public void DockAtEquipmentHolder(EquipmentHolder holder)
    {
        dockedAtEquipmentHolder = holder;
        dockedAtEquipmentHolderScaleFactor = createdScale.x / holder.asset.transform.localScale.x;
    }

    public override void OnSubStateChange(GuiSubState subState)
    {
        base.OnSubStateChange(subState);

        if (powers)
        {
            powers.OnSubStateChange(subState);
        }

        if (_animation.muzzleFlash)
        {
            _animation.muzzleFlash.Hide();
        }

        // Every GUI sub-state switch refills hitpoints to the current maximum.
        CurrentHitpoints = MaxHitpoints;
    }

    public virtual void Update()
    {
        // No per-frame work happens until Initialization has finished. After that, the order is
        // subclass hook, off-screen check, then scale lerp.
        if (!isInitialized)
        {
            return;
        }

        UpdateChild();
        CheckDestroy();
        Scaling();
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the holder's pose for this frame is
    /// already final when EquipmentUpdate copies it.
    /// </summary>
    void LateUpdate()
    {
        EquipmentUpdate();
    }

    protected void EquipmentUpdate()
    {
        if (!dockedAtEquipmentHolder)
        {
            return;
        }

        // Position and rotation snap to the holder. Scale only becomes a target, which Scaling
        // lerps toward on the next Update.
        transform.position = dockedAtEquipmentHolder.transform.position;
        transform.rotation = dockedAtEquipmentHolder.transform.rotation;
        targetScale = dockedAtEquipmentHolder.asset.transform.localScale * dockedAtEquipmentHolderScaleFactor;
    }

    /// <summary>
    /// In the editor, deletes an asset that was just thrown off screen. Every condition must hold:
    /// removable, has a rigidbody, moving faster than 10 units per second, no longer held, was the
    /// last dragged asset, and its screen point lies outside the screen rectangle.
    /// </summary>
    private void CheckDestroy()
    {
        if (game.gui.guiSubState != GuiSubState.editorActive || !removable || _rigidbody == null)
        {
            return;
        }

        if (_rigidbody.velocity.magnitude <= 10f)
        {
            return;
        }

        if (game.controls.selectAndDrag.DraggedAsset() == this ||
            game.controls.selectAndDrag.LastDraggedAsset != this)
        {
            return;
        }

        Camera camera = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>();
        Vector3 screenPoint = camera.WorldToScreenPoint(transform.position);

        if (screenPoint.x > Screen.width || screenPoint.x < 0 || screenPoint.y > Screen.height || screenPoint.y < 0)
        {
            game.assets.AssetManuallyDeleted(this);
        }
    }

    /// <summary>
    /// Loads the prefab from Resources on every call and returns quietly if it is missing. The line
    /// is parented to this asset so it moves with it, and the list is created on first use.
    /// </summary>
    public void SetUpTargetLine(Vector3 offset, float angle, int localGlobal)
    {
        GameObject targetLinePrefab = (GameObject) Resources.Load("PowerTargetLinePrefab");
        if (!targetLinePrefab)
        {
            return;
        }

        GameObject targetLineGO = Instantiate(targetLinePrefab, transform.position, Quaternion.identity);
        targetLineGO.transform.parent = transform;
        var targetLine = targetLineGO.GetComponent<PowerTargetLine>();
        targetLine.Initialization(game, this, offset, angle, localGlobal);
        if (targetLines is null)
        {
            targetLines = new List<PowerTargetLine>();
        }

        targetLines.Add(targetLine);
    }

    public void RemoveTargetLine(PowerTargetLine line)
    {
        // Destroy takes effect at the end of the frame, while the list removal is immediate.
        Destroy(line.gameObject);
        targetLines.Remove(line);
    }

    /// <summary>
    /// The flag is set on whatever asset is being dragged, so a dragged asset must exist. The
    /// target shrinks to almost zero instead of exactly zero, and Scaling animates both the shrink
    /// and the return to createdScale.
    /// </summary>
    public void SmallAssetDown(bool inOut)
    {
        game.controls.selectAndDrag.DraggedAsset().isOverPotentialEquipment = inOut;
        SetTargetScale(inOut ? new Vector3(0.00000001f, 0.00000001f, 0.00000001f) : createdScale);
        isSmalledDown = inOut;
    }

    public void SetSelected(bool onOff)
    {
        isSelected = onOff;
    }

    public virtual bool IsGrounded()
    {
        return anatomy && anatomy.IsGrounded();
    }

    /// <summary>
    /// Searches outward for a spot where a sphere of the asset's width overlaps nothing but ground.
    /// Candidates are the raised origin, then rings at distance level * 2 * radius with a random
    /// start angle per ring. Level 1 steps 60 degrees, level 2 steps 30 degrees. Once 20 overlap
    /// tests have run, the raised origin is returned. That covers the first ring and part of the
    /// second.
    /// </summary>
    public Vector3 GetFreeSpawnpoint(Vector3 origin, bool placeOnGround = true)
    {
        var index = 0;
        var hasCollisions = true;
        var radius = anatomy.GetMaxWidthExtents();
        var level = 0;
        var angle = 360f;
        var randomOffset = 0f;

        // Lifting the origin by the radius keeps the test sphere's bottom at the requested height
        // instead of sinking into the ground.
        origin = new Vector3(origin.x, origin.y + radius, origin.z);
        Vector3 target = origin;

        while (hasCollisions)
        {
            hasCollisions = false;
            // At most 20 colliders are reported per test. Any beyond that are not seen.
            var overlaps = Physics.OverlapSphereNonAlloc(target, radius, hitsBuffer);
            for (var hitIndex = 0; hitIndex < overlaps; hitIndex++)
            {
                if (hitsBuffer[hitIndex]?.gameObject.layer == Controls.GroundLayer)
                {
                    continue;
                }

                hasCollisions = true;
                break;
            }

            if (hasCollisions)
            {
                if (angle >= 360f)
                {
                    angle = 0f;
                    randomOffset = UnityEngine.Random.Range(0f, 360f);
                    level++;
                }
                else
                {
                    angle += 360f / (6 * level);
                }

                // The rotation about Z turns Vector2.right in the XY plane, and the next line maps
                // its x and y onto world x and z. For example, radius 0.5 at level 1 and total
                // angle 90 places the candidate 1 unit along +z.
                target = (level * 2 * radius) * (Quaternion.Euler(0f, 0f, angle + randomOffset) * Vector2.right);
                target = origin + new Vector3(target.x, 0f, target.y);
            }

            index++;

            if (index > MAX_HITS_BUFFER_SIZE - 1)
            {
                return origin;
            }
        }

        // When placing on the ground, the height comes from the flat surface below the chosen
        // point, not from the raised origin.
        return placeOnGround
            ? new Vector3(target.x, game.assets.FindFlatBelowHeight(target), target.z)
            : target;
    }

    private const int MAX_HITS_BUFFER_SIZE = 20;
    private readonly Collider[] hitsBuffer = new Collider[MAX_HITS_BUFFER_SIZE];

    /// <summary>
    /// Without an X_Asset_Powers child, powers stays null. Slugs missing from the loaded items are
    /// fetched one at a time, and each is awaited before the next slug, so powers are added in
    /// startingPowers order.
    /// </summary>
    private IEnumerator CreatePowers()
    {
        powers = GetComponentInChildren<X_Asset_Powers>();

        if (!powers)
        {
            yield break;
        }

        powers.Initialization(game, this);

        foreach (var power in startingPowers)
        {
            var powerToAdd = (X_Power) game.assets.talnovoAssetBundles.GetLoadedItemBySlug(power);
            if (powerToAdd == null)
            {
                yield return game.StartCoroutine(LoadNecessaryStartingPowers(power)); //load power anyways
            }
            else
            {
                powers.AddPower(powerToAdd);
            }
        }
    }

    /// <summary>
    /// Every known power whose slug matches is loaded. Each bundle request repeats until it yields
    /// an X_Power, and a slug with no match adds nothing.
    /// </summary>
    private IEnumerator LoadNecessaryStartingPowers(string necessarySlug)
    {
        foreach (var getPower in game.assets.talnovoAssetBundles.allTalnovoPowers)
        {
            if (getPower.slug != necessarySlug)
            {
                continue;
            }

            X_Power routineResult = null;
            while (!routineResult)
            {
                var dataRoutine = new ReturnDataCoroutine(game,
                    game.assets.talnovoAssetBundles.GetAssetBundle(getPower));
                yield return dataRoutine.coroutine;
                routineResult = dataRoutine.result as X_Power;
            }

            powers.AddPower(routineResult);
        }
    }

    /// <summary>
    /// Reverses StartDragging: the layer and constraints come back, and a non-moveable asset
    /// becomes kinematic again. Every drag ends with a quick save.
    /// </summary>
    public virtual void StopDragging()
    {
        SetLayer(Controls.AssetLayer);
        _rigidbody.constraints = defaultRigidbodyConstraints;
        anatomy.StopDragging();
        if (!this.moveable)
        {
            _rigidbody.isKinematic = true;
        }

        isDragging = false;
        game.saveGameController.QuickSave();
    }

    protected bool isDragging;

    /// <summary>
    /// Assets for sale that are not on this device only show the info overlay and are never picked
    /// up. Otherwise the asset is stood upright, moved to the drag layer with rotation frozen, and
    /// made non-kinematic so DragTowards can move it by velocity.
    /// </summary>
    public virtual void StartDragging()
    {
        if (TalnovoShop.IsAssetForSale(this.slug) && !TalnovoShop.IsAssetOnThisDevice(this.slug))
        {
            game.gui.assetInfoOverlay.ShowItemInfoOverlay(this, this.icon, this.name, this.description, string.Empty, string.Empty, this.slug);
            return;
        }

        Erect();

        SetLayer(Controls.AssetDragLayer);
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        anatomy.StartDragging();

        // Calls DoPower on every state-changing power that is active when the drag starts.
        foreach (var power in powers.powers)
        {
            var statePower = power as X_StatechangingPower;
            if (statePower != null && statePower.isActive)
            {
                statePower.DoPower();
            }
        }

        _rigidbody.isKinematic = false;
        isDragging = true;
    }

    public virtual void DragTowards(Vector3 towards)
    {
        // The direction's length sets the speed. For example, (0.5, 0, 0) gives 8.5 units per
        // second along x.
        _rigidbody.velocity = 17 * towards;
    }

    public void SetLayer(int layerIndex, bool includeChildren = true)
    {
        gameObject.layer = layerIndex;
        // GetComponentsInChildren skips inactive children by default, so they keep their old
        // layer. The root is included and is set again in the loop.
        Transform[] allTransform = this.GetComponentsInChildren<Transform>();

        foreach (Transform childTransform in allTransform)
        {
            if (childTransform.gameObject.layer != FIRST_PERSON_WEAPON_LAYER)
            {
                childTransform.gameObject.layer = layerIndex;
            }
        }
    }

    public int GetLayer()
    {
        return gameObject.layer;
    }

    /// <summary>
    /// Powers see the collision before the hooks fire. The impact sound plays only when the
    /// relative speed exceeds 1.
    /// </summary>
    public virtual void OnCollisionEnter(Collision hit)
    {
        if (powers)
        {
            powers.Collide(hit);
        }

        Core.TriggerHooks(onCollisionEnter);

        if (hit?.relativeVelocity.magnitude > 1f)
        {
            PlaySound("impact");
        }
    }

    [UsedImplicitly]
    void OnCollisionExit(Collision hit)
    {
        if (powers)
        {
            powers.CollideExit(hit);
        }
    }

    [UsedImplicitly]
    void OnTriggerEnter(Collider hit)
    {
        // Unlike OnCollisionEnter, the onTriggerEnter hooks also depend on powers being present.
        if (powers == null)
        {
            return;
        }

        powers.OnTriggerEnter(hit);
        Core.TriggerHooks(onTriggerEnter);
    }

   
    [UsedImplicitly]
    void OnTriggerExit(Collider hit)
    {
        if (powers == null)
        {
            return;
        }

        powers.OnTriggerExit(hit);
    }

    #region Custom implementations

    public virtual float FindFlatBelowHeight()
    {
        return game.assets.FindFlatBelowHeight(transform.position);
    }

    public virtual float FindHoverDragHeight()
    {
        return HeightLine.FindHoverDragHeight(this);
    }

    public virtual void Equip(X_Asset equipment)
    {
        // The base only marks the equipment as stacked; overrides decide the rest.
        equipment.isInStack = true;
    }

    /// <summary>
    /// OnEquip and OnUnequip forward to every power. Only OnEquip can be overridden.
    /// </summary>
    public virtual void OnEquip()
    {
        foreach (var power in powers.powers)
        {
            power.OnEquip();
        }
    }

    public void OnUnequip()
    {
        foreach (var power in powers.powers)
        {
            power.OnUnequip();
        }
    }

    #endregion


    #region Editor

    public void Clone()
    {
        // Non-selectable assets, which Lock produces, cannot be cloned.
        if (!selectable)
        {
            return;
        }

        // The clone is created at this asset's position, raised to hover height, and handed
        // straight to the drag controller.
        X_Asset asset = game.assets.CloneAsset(this, transform.position, slug);
        asset.transform.position = new Vector3(asset.transform.position.x, HeightLine.FindHoverDragHeight(asset),
            asset.transform.position.z);
        game.controls.selectAndDrag.StartDragging(asset);
    }

    public void Erect()
    {
        // Keeps only the yaw. For example, euler angles (20, 90, 5) become (0, 90, 0).
        NotifyInitialRotation(Quaternion.Euler(0, transform.eulerAngles.y, 0));
    }

    public void Realign()
    {
        // The editor camera glides to this asset, keeping its own rotation at standard zoom. Then
        // the asset's rotation and snap accumulator are reset.
        game.controls.cameras.editorCamera.SmoothGoTo(transform.position, game.controls.cameras.editorCamera.transform.rotation, game.controls.cameras.editorCamera.standardZoom);
        NotifyInitialRotation(Quaternion.identity);
        rotationSnapping = 0f;
    }

    /* SCALE */
    protected virtual void Scaling()
    {
        // Unity's Vector3 == is approximate, so the lerp stops once the scale is within a tiny
        // distance of the target.
        if (this.transform.localScale == targetScale) return;

        // At 60 fps the step is 0.25 of the remaining gap. A scale going from 1 to 2 reads 1.25,
        // then 1.4375, then about 1.58.
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 15f * Time.deltaTime);
        // Mass distribution and cached width bounds follow the size on every step.
        _rigidbody?.ResetInertiaTensor();
        anatomy.SetCachedMaxWidthBounds();
    }

    /// <summary>
    /// The delta is multiplied by startScale.x and added to all axes. For example, with startScale
    /// (2, 2, 2) a delta of 0.1 adds 0.2 to each. Any axis past a bound replaces the whole vector
    /// with that bound, here (2/3, 2/3, 2/3) or (6, 6, 6).
    /// </summary>
    public void ScaleRelatively(float scaleDelta)
    {
        if (!scaleable)
        {
            return;
        }

        Vector3 scale = new Vector3(scaleDelta, scaleDelta, scaleDelta);
        createdScale += scale * startScale.x;
        if (createdScale.x < startScale.x / minMaxScale || createdScale.y < startScale.y / minMaxScale ||
            createdScale.z < startScale.z / minMaxScale)
        {
            createdScale = startScale / minMaxScale;
        }

        if (createdScale.x > startScale.x * minMaxScale || createdScale.y > startScale.y * minMaxScale ||
            createdScale.z > startScale.z * minMaxScale)
        {
            createdScale = startScale * minMaxScale;
        }

        SetCreatedScale(createdScale);
    }

    public virtual void SetTargetScale(Vector3 scale)
    {
        targetScale = scale;
    }

    /// <summary>
    /// Changing size always refills hitpoints. For example, with startScale.x 2 and a new x of 3,
    /// scaleMultiplier is 1.5 and _hitpoints 100 gives 150. The rigidbody must exist.
    /// </summary>
    public void SetCreatedScale(Vector3 _createdScale)
    {
        createdScale = _createdScale;
        targetScale = createdScale;
        scaleMultiplier = (createdScale.x / startScale.x);
        _rigidbody.mass = Weight;
        CurrentHitpoints = MaxHitpoints;
    }

    public virtual void SetScale(Vector3 localScale, Vector3 targetScale, Vector3 createdScale)
    {
        transform.localScale = localScale;
        // A zero vector means "use localScale". SetCreatedScale also assigns targetScale, so after
        // this method targetScale equals the created scale.
        SetTargetScale(targetScale != Vector3.zero ? targetScale : localScale);
        SetCreatedScale(createdScale != Vector3.zero ? createdScale : localScale);
        anatomy.SetCachedMaxWidthBounds();
    }

    public float GetRelativeScale()
    {
        // The same ratio as scaleMultiplier, but read from createdScale now rather than from the
        // last SetCreatedScale.
        return (createdScale.x / startScale.x);
    }

    /* ROTATION */
    public void RotateRelatively(float rotationDelta)
    {
        Grid grid = game.controls.grid;
        // Deltas add up until their absolute sum passes the snap angle. Then one snap step is
        // applied in the current delta's direction and any excess is dropped. For example, with a
        // 15 degree snap, deltas of 6, 6 and 6 give one 15 degree turn.
        rotationSnapping += rotationDelta;
        if (Mathf.Abs(rotationSnapping) > grid.rotationSnap)
        {
            rotationSnapping = 0f;
            this.transform.RotateAround(anatomy.bodyCenter.position, Vector3.up,
                Mathf.Sign(rotationDelta) * grid.rotationSnap);
            Vector3 eulerAngles = this.transform.localEulerAngles;
            // Rounds the yaw to the nearest snap multiple. For example, 44.8 with a 15 degree snap
            // becomes 45.
            eulerAngles.y = Mathf.Round(eulerAngles.y / grid.rotationSnap) * grid.rotationSnap;
            transform.localEulerAngles = eulerAngles;
            // With LeftShift held, each other selected asset turns about its own center. Otherwise
            // they orbit this asset's center as a group.
            foreach (var asset in game.controls.selectAndDrag.additionallySelected)
            {
                if (asset == this)
                {
                    continue;
                }

                if (Input.GetKey(KeyCode.LeftShift))
                {
                    asset.transform.RotateAround(asset.anatomy.bodyCenter.position, Vector3.up,
                        Mathf.Sign(rotationDelta) * grid.rotationSnap);
                    asset.NotifyInitialRotation(asset.transform.rotation);
                }
                else
                {
                    asset.transform.RotateAround(anatomy.bodyCenter.position, Vector3.up,
                        Mathf.Sign(rotationDelta) * grid.rotationSnap);
                    asset.NotifyInitialRotation(asset.transform.rotation);
                }
            }
        }

        // Runs on every call, even without a snap step, so overrides of NotifyInitialRotation
        // always see the current rotation.
        NotifyInitialRotation(transform.rotation);
    }

    public virtual void NotifyInitialRotation(Quaternion rotation)
    {
        // Every rotation change in this class goes through this virtual method.
        transform.rotation = rotation;
    }

    public void TestStore()
    {
        var test = JsonUtility.ToJson(this);
        Debug.Log(test);
    }

    public void Lock()
    {
        // Clears whatever asset is selected, not only this one.
        game.controls.selectAndDrag.SelectAsset(null);
        selectable = false;
    }

    public void UnLock()
    {
        selectable = true;
    }

    public void SetActiveAfterOutOfInventory()
    {
        // The height is fixed before the object is reactivated.
        transform.position = new Vector3(transform.position.x, HeightLine.FindHoverDragHeight(this),
            transform.position.z);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// StopAllCoroutines ends coroutines started on this component, such as CreatePowers. It does
    /// not end ones started on game, such as power loading or KillNextFrame. The hooks fire before
    /// the powers are removed.
    /// </summary>
    public virtual void OnRemove()
    {
        isInStack = false;
        if (game.controls.selectAndDrag.GetSelectedAsset() == this)
        {
            game.controls.selectAndDrag.SelectAsset(null);
        }

        StopAllCoroutines();
        Core.TriggerHooks(onRemove);
        powers.RemoveAllPowers();
        if (actionNote)
        {
            Destroy(actionNote.gameObject);
        }

        if (actionNoteHelper)
        {
            Destroy(actionNoteHelper.gameObject);
        }
    }

    public void Kill()
    {
        // Running the coroutine on game lets it outlive this object's own coroutines, and removal
        // waits one frame.
        game.StartCoroutine(KillNextFrame());
    }

    private IEnumerator KillNextFrame()
    {
        yield return null;
        game.assets.RemoveAsset(this);
    }

    /// <summary>
    /// Clears both material references before destroying the renderer's material instance.
    /// </summary>
    public void DestroyMaterial()
    {
        foreach (var assetRenderer in _animation.assetRenderers)
        {
            assetRenderer.defaultMaterial = null;
            assetRenderer.highlightedMaterial = null;
            Destroy(assetRenderer.renderer.material);
        }
    }

    #endregion


    #region collisions

    public virtual void OnDead()
    {
        // Loot drops before the powers react to death.
        DropLoot();
        powers.OnDead();
    }

    public virtual void OnBlast()
    {
        powers.OnBlast();
    }

    public virtual void OnImpact(Collision hit)
    {
    }

    public virtual void GetPickedUp(X_FractionAsset picker)
    {
    }

    public virtual bool IsPickable(X_FractionAsset picker)
    {
        return true;
    }

    #endregion

    #region damage

    /// <summary>
    /// Dead assets cannot heal. Powers receive the full requested amount even when it is capped.
    /// For example, 90 of 100 plus 20 ends at 100.
    /// </summary>
    public void GainHealthpoints(float amount)
    {
        if (isDead)
        {
            return;
        }

        powers.OnGainHealthpoints(amount);
        CurrentHitpoints = Mathf.Min(CurrentHitpoints + amount, MaxHitpoints);
    }

    virtual public void TakeDamage(float damage, string attackType = "none", X_FractionAsset damageMaker = null)
    {
        // The attacker link is recorded before any guard, so even ignored hits update it.
        currentDamageMaker = damageMaker;
        if (damageMaker)
        {
            damageMaker.damageTaker = this;
        }

        if (invincible || isDead || CurrentHitpoints <= Mathf.Epsilon)
        {
            return;
        }

        if (immunities.Any(i => i == attackType))
        {
            return;
        }

        // Only the owning client, or an asset without networking, lowers hitpoints. Every client
        // still runs the reactions below. Hitpoints stop at 0, and isDead is not set here.
        if (networking == null || networking.isMine)
        {
            CurrentHitpoints = Mathf.Max(CurrentHitpoints - damage, 0f);
        }

        powers?.OnTakeDamage(damage, damageMaker);
        PlaySound("Take Damage");
        if (game.assets.currentPlayerAsset == this)
        {
            game.gui.guiPlay.guiIngame.damageVignette.Flash();
        }

        _animation.TakeDamage();
    }

    #endregion

    #region helpers

    public bool HasPlayerAction(PlayerAction.ActionType action)
    {
        return playerActions.Any(playerAction => playerAction.actionType == action);
    }

    virtual public void DropLoot()
    {
        // Only the master client spawns loot.
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        foreach (Loot loot in allLoot)
        {
            X_Asset itemToDrop = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(loot.itemSlug) as X_Asset;
            if (itemToDrop == null)
            {
                continue;
            }

            int amount = loot.amount;
            if (loot.multiplyAmountWithAssetHealth)
            {
                // The multiplier is truncated toward zero. For example, 1.9 gives 1, and 0.5 gives
                // no drops at all.
                amount *= ((int) this.scaleMultiplier);
            }

            for (int i = 0; i < amount; i++)
            {
                // Each drop gets a random rotation, a random push whose upward part is never
                // negative, and a random spin, all up to 100 times the loot's force factor.
                float force = 100 * loot.multiplyExplosionForce;
                X_Asset droppedAsset = game.assets.AddAsset(itemToDrop, anatomy.bodyCenter.position, itemToDrop.slug);
                droppedAsset.gameObject.transform.Rotate(UnityEngine.Random.Range(-360f, 360f),
                    UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-360f, 360f));
                droppedAsset._rigidbody.AddForce(UnityEngine.Random.Range(-force, force),
                    UnityEngine.Random.Range(0, force), UnityEngine.Random.Range(-force, force));
                droppedAsset._rigidbody.AddTorque(UnityEngine.Random.Range(-force, force),
                    UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force));
                X_Goodie goodie = ((X_Goodie) droppedAsset.GetComponent(typeof(X_Goodie)));
                // Dropped goodies take this asset's main color and are removed after 5 seconds.
                if (goodie != null)
                {
                    goodie.SetColor(mainColor);
                    goodie.RemoveAfterXSeconds(5f);
                }
            }
        }
    }

    #endregion
}
