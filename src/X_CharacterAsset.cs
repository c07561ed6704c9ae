/*
 * Extends the faction asset with combat stats, AI behavior, melee hits and pooled projectile
 * shooting. Each stat has a serialized base value and a nullable custom override that wins when
 * set. Some stats also add an additive or multiplicative boost, which the computed properties
 * combine. Initialization builds the AI behavior, the projectile pool and the head-rotation
 * target. Update runs the behavior and turns the head only on the master client, and only for
 * characters that are not players. An attack animation calls TriggerAttackByAnimation, which
 * either does a linecast melee Hit or spawns a shot locally and passes the same arguments to the
 * network sync. Recycle, snapshot restore and dismount reset overrides, boosts and animation
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Talnovo.Ai;
using Talnovo.Multiplayer;

public class X_CharacterAsset : X_FractionAsset
{
    /// <summary>
    /// Points awarded through DoPoinzBig in DropLoot when a character of the local player's faction
    /// dealt the killing damage.
    /// </summary>
    public int getPoinzOnDead;
    /// <summary>
    /// When true, Hit snaps to face an enemy character it strikes, and the local player's shots aim
    /// through PlayerShootSnap; when false, PlayerShootSnap returns null and shots keep their given
    /// rotation.
    /// </summary>
    public bool snapToAttack = true;
    public bool aggressive = true;
    /// <summary>
    /// Clamped in Initialization to at least 0.1, so a zero or negative value becomes 0.1.
    /// </summary>
    public float spawningFrequence = 5f;

    [SerializeField]
    public float attackPower = 20f;
    [SerializeField]
    public float movementSpeed = 1f;
    [SerializeField]
    public float jumpPower = 1f;
    [SerializeField]
    public float chargingDistance = 5f;
    [SerializeField]
    public float shootingDistance = 5f;
    [SerializeField]
    [Tooltip("The amount of recoil the camera feels when in first person mode.")]
    public float cameraRecoilAmount = 0.15f;
    [SerializeField]
    [Tooltip("The camera recoil speed in first person mode.")]
    public float recoilSpeed = 8f;
    /// <summary>
    /// Written only by ShootCameraAnimRoutine, moving between zero and -forward *
    /// cameraRecoilAmount.
    /// </summary>
    public Vector3 RecoilOffset { get; private set; }

    public Projectile projectile;

    private ProjectilePool projectilePool;
    private Quaternion targetHeadRotation;
    /// <summary>
    /// Used as degrees per second in UpdateTargetRotation and as the 180° yaw flip in
    /// SetTargetRotation and FaceTarget.
    /// </summary>
    private const float ROTATION_SPEED = 180f;

    #region Properties

    /// <summary>
    /// Initial* values return the serialized numbers and ignore overrides and boosts.
    /// </summary>
    public float InitialAttackPower { get { return attackPower; } }
    public float InitialMovementSpeed { get { return movementSpeed; } }
    public float InitialJumpPower { get { return jumpPower; } }
    public float InitialChargingDistance { get { return chargingDistance; } }
    public float InitialShootingDistance { get { return shootingDistance; } }

    /// <summary>
    /// A null override means the serialized value is used; Recycle sets all of these back to null.
    /// </summary>
    public float? CustomJumpPower { get; set; }
    public float? CustomChargingDistance { get; set; }
    public float? CustomShootingDistance { get; set; }
    public float? CustomMovementSpeed { get; set; }
    public float? CustomAttackPower { get; set; }
    public AiBehaviorType? CustomAiBehavior { get; set; }

    /// <summary>
    /// Example: CustomJumpPower null, jumpPower 1 and AdditionalJumpPower 0.5 give 1.5; with
    /// CustomJumpPower 3 the result is 3.5.
    /// </summary>
    public float JumpPower { get { return (CustomJumpPower != null ? (float)CustomJumpPower : jumpPower) + AdditionalJumpPower; } }
    public float ChargingDistance { get { return CustomChargingDistance != null ? (float)CustomChargingDistance : chargingDistance; } }
    public float ShootingDistance { get { return CustomShootingDistance != null ? (float)CustomShootingDistance : shootingDistance; } }
    /// <summary>
    /// With no override this falls back to AiBehaviorType.Default, not to a serialized field.
    /// </summary>
    public AiBehaviorType AiBehavior { get { return (CustomAiBehavior != null ? (AiBehaviorType)CustomAiBehavior : AiBehaviorType.Default); } }

    public float AdditionalJumpPower { private get; set; }
    /// <summary>
    /// Multiplied, not added: movementSpeed 2 with SpeedBoost 1.5 gives 3. SpeedBoost starts at 0
    /// until Initialization sets it to 1, so this reads 0 before then.
    /// </summary>
    public float MovementSpeed { get { return (CustomMovementSpeed != null ? (float)CustomMovementSpeed : movementSpeed) * SpeedBoost; } }
    public float AttackPower { get { return (CustomAttackPower != null ? (float)CustomAttackPower : attackPower) + AdditionalAttackPower; } }
    /// <summary>
    /// Recomputed in this class only in Initialization, SetScale and Scaling, so a later change to
    /// SpeedBoost or CustomMovementSpeed appears here only after one of those runs.
    /// </summary>
    public float CurrentMovementSpeed { get; protected set; }

    public float SpeedBoost { get; set; }
    public float AdditionalAttackPower { get; set; }

    /// <summary>
    /// Powerup coroutine handles; ClearPowerups stops them through game and nulls them when the
    /// character dies.
    /// </summary>
    public Coroutine speedPowerupRoutine { get; set; }
    public Coroutine jumpPowerupRoutine { get; set; }
    public Coroutine ragePowerupRoutine { get; set; }
    public Coroutine shieldPowerupRoutine { get; set; }

    /// <summary>
    /// Created in Initialization and rebuilt on entering the play substates.
    /// </summary>
    public AiCharacterBehavior Behavior { get; private set; }

    /// <summary>
    /// Set in NotifyInitialRotation to anatomy.head, or to the character's own transform when there
    /// is no head.
    /// </summary>
    public Transform Head { get; set; }
    /// <summary>
    /// Reused buffer that GetShootStartPos clears on each call; callers receive a ToArray copy.
    /// </summary>
    private List<Vector3> shootingPositions = new List<Vector3>();

    #endregion
    
    // INITIALIZE - called by base class
    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        // Must exist before HardResetAnimation at the end of this method, which calls
        // Behavior.ResetAggression.
        Behavior = AiCharacterBehavior.Create(AiBehavior, this);

        // whenever there is a projectile attached to the character, create its projectile pool
        if (projectile != null)
        {
            // Shoot uses the pool without a null check; it is reached from
            // TriggerAttackByAnimation only when projectile is set.
            projectilePool = new ProjectilePool(projectile, game);
        }

        // Set before the next line, because MovementSpeed multiplies by SpeedBoost and would
        // otherwise be 0.
        SpeedBoost = 1f;
        CurrentMovementSpeed = MovementSpeed;
        spawningFrequence = Mathf.Max(spawningFrequence, 0.1f);
        // Fills Head and targetHeadRotation, which UpdateTargetRotation, FaceTarget and
        // SetTargetRotation read.
        NotifyInitialRotation(transform.rotation);
        HardResetAnimation();
    }

    public override void OnSubStateChange(GuiSubState subState)
    {
        base.OnSubStateChange(subState);
        // Only the two play substates rebuild the behavior, so a CustomAiBehavior set after
        // Initialization takes effect when play starts.
        if (subState != GuiSubState.playPlay && subState != GuiSubState.editorPlay) return;
        Behavior = AiCharacterBehavior.Create(AiBehavior, this);
    }

    // RECYCLE - called by base class
    public override void Recycle()
    {
        base.Recycle();

        // Clears every override so a reused instance starts again from its serialized values.
        CustomMaxHitpoints = null;
        CustomMovementSpeed = null;
        CustomAttackPower = null;
        CustomJumpPower = null;
        CustomWeight = null;
        CustomShootingDistance = null;
        CustomChargingDistance = null;
        CustomAiBehavior = null;

        SpeedBoost = 1;
    }

    // Set the velocity values for the rigidbody
    protected override void RigidbodyInitialization()
    {
        base.RigidbodyInitialization();
        // Physics may not tip the character; its rotation is set by code. It is recorded as the
        // default afterwards so defaultRigidbodyConstraints holds the frozen-rotation value.
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        defaultRigidbodyConstraints = _rigidbody.constraints;
    }

    // called @ gamemodes
    public void HardResetAnimation()
    {
        // Only UnityException is caught and logged; any other exception still propagates.
        try
        {
            _animation.Rebind();
            _animation.LockTakeDamageAnimation(false);
            Behavior.ResetAggression();

            // Animators without an "idle" parameter stop here, after the rebind and resets.
            if (!_animation.HasParameter("idle")) return;

            _animation.PlayAnimation("idle");
            // Zeroes the "Forward" float so no leftover movement value stays on the animator.
            _animation.animator.SetFloat("Forward", 0);

        }
        catch (UnityException u)
        {
            Debug.LogError("Something went wrong: " + u.Message);
        }
    }

    // called @ character dismount
    public void Reset()
    {
        HardResetAnimation();
        Behavior.ResetAggression();

        // Hides a muzzle flash that may still be showing when the character mounts or dismounts.
        if (_animation.muzzleFlash)
        {
            _animation.muzzleFlash.Hide();
        }
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        // The pool is cleared only when the character has one.
        if (projectilePool != null) projectilePool.ClearPool();
        HardResetAnimation();

        SpeedBoost = 1;

        // Returns physics to a solid, gravity-driven, non-kinematic body.
        _rigidbody.isKinematic = false;
        Collider.isTrigger = false;
        _rigidbody.useGravity = true;

    }

    // Update() - Called every frame
    public override void Update()
    {
        base.Update();

        // Dead, uninitialized or mounted characters run only the base update.
        if (isDead || !isInitialized || IsMountedOnOther()) return;

        // When the multiplayer client is initialized but the game is not running, every control
        // interface's buttons and the aggression are reset, and the AI does not run this frame.
        if (PhotonClient.IsInit && !PhotonGame.IsGameRunning)
        {
            foreach (ControlsInterface controlsInterface in game.controls.gameplayControls.controlsInterfaces)
            {
                controlsInterface.ResetButtons();
            }
            Behavior?.ResetAggression();
            return;
        }

        // Only the master client drives AI and head turning for non-player characters; other
        // clients skip both.
        if (networking && !networking.IsPlayer && PhotonNetwork.isMasterClient)
        {
            // =============================================
            //        CHARACTER_ASSET BEHAVIOR UPDATE
            // =============================================
            Behavior.Update();
            UpdateTargetRotation();
        }
    }

    // whenever a collision happens and the objects remain in contact
    public void OnCollisionStay(Collision collision)
    {
        // Only contacts with objects on the asset layer reach the behavior.
        if (collision.gameObject.layer != Controls.AssetLayer) return;
        var normal = collision.contacts[0].normal;
        // Contacts whose normal is mostly upward are ignored. For example, (0, 1, 0) is ignored
        // while (1, 0.2, 0) is passed on.
        if (normal.y > Mathf.Abs(normal.x) && normal.y > Mathf.Abs(normal.z)) return;
        Behavior.NotifyCollision(collision);
    }

    public override void NotifyInitialRotation(Quaternion rotation)
    {
        base.NotifyInitialRotation(rotation);
        // Falls back to the character's own transform when the anatomy has no head.
        Head = anatomy.head ? anatomy.head : transform;
        // Starting the target at the current rotation keeps UpdateTargetRotation idle until a new
        // target is set.
        targetHeadRotation = Head.transform.rotation;
    }

    public override void SetScale(Vector3 localScale, Vector3 targetScale, Vector3 createdScale)
    {
        base.SetScale(localScale, targetScale, createdScale);
        // Speed scales with size on x: movement speed 2, targetScale.x 2 and startScale.x 1 give
        // 4.
        CurrentMovementSpeed = MovementSpeed * targetScale.x / startScale.x;
    }

    protected override void Scaling()
    {
        base.Scaling();
        CurrentMovementSpeed = MovementSpeed * targetScale.x / startScale.x;
    }

    public void TriggerAttackByAnimation()
    {
        // Without a projectile the attack is a melee Hit, run only on the owning client.
        if (projectile == null)
        {
            // if the character doesn't have a projectile attached, then hit
            if (networking.isMine) Hit();
        }
        else
        {
            if (networking.isMine)
            {
                Vector3[] shootStartPos = GetShootStartPos();
                Quaternion shootRot = GetShootRotation();
                // Shots are marked for inversion in third person only.
                bool shouldInvert = !IsFirstPerson();
                Shoot(shootStartPos, shootRot, shouldInvert, (float)PhotonNetwork.time);
                // The shot is spawned locally first, then the same positions, rotation and flag
                // are handed to syncAttack with the network time.
                networking.syncAttack.ShootProjectile(shootStartPos, shootRot, shouldInvert, (float)PhotonNetwork.time);
            }
        }
        
        // Attack sound
        PlaySound("attack");
    }

    #region AssetFunctions

    public override void DropLoot()
    {
        // Points are granted on the client whose player faction matches the damage maker; the
        // second argument is true when the player character itself is that damage maker.
        var playerAssetCharacter = game.assets.currentPlayerAsset.characterAsset;
        // if player kills enemy
        if (playerAssetCharacter && currentDamageMaker && 
            currentDamageMaker.Fraction == playerAssetCharacter.Fraction)
        {
            game.controls.gameMechanics.DoPoinzBig(getPoinzOnDead, playerAssetCharacter == currentDamageMaker);
        }
        
        // only the master client drops loot
        if (!PhotonNetwork.isMasterClient) return;

        // The base drop runs only on the master client.
        base.DropLoot();
    }

    //Hit the target
    public void Hit()
    {
        // Uses the behavior's AttackingTarget when there is one; otherwise it casts three
        // linecasts. In that first case direction stays zero, so DealDamage applies no push.
        X_Asset hitAsset = null;
        var direction = Vector3.zero;
        //first, if the behavior already has an attacking target, use it instead of searching
        if (Behavior.AttackingTarget)
        {
            hitAsset = Behavior.AttackingTarget;
        }
        else
        {
            // Example: a cached max width of 0.4 gives 2, so the lines end at local offsets (-1,
            // 0, -2), (1, 0, -2) and (0, 0, -2). The lines run along local -z, the side that
            // FaceTarget turns toward a target.
            float boundLengthMultiplier = anatomy.GetCachedMaxWidthBounds() * 5;
            float[] linecastOffsets = { -boundLengthMultiplier, boundLengthMultiplier, 0 };
            foreach (var lineCastOffset in linecastOffsets)
            {
                RaycastHit hit;
                var startPos = ((anatomy.bodyCenter.position + transform.position) / 2);
                var endPos = startPos + transform.TransformDirection(lineCastOffset/2, 0, -boundLengthMultiplier);
                direction = Vector3.Normalize(endPos - startPos);
                Debug.DrawLine(startPos, endPos, Color.red);
                // Each later hit overwrites the earlier one, so the centre line wins when it hits.
                // After the loop, direction always holds the centre line's direction.
                if (Physics.Linecast(startPos, endPos, out hit))
                {
                    hitAsset = hit.transform.GetComponent<X_Asset>();
                }
            }
        }

        if (!hitAsset) return;

        // Only a character of another faction triggers the instant head snap.
        if (snapToAttack && hitAsset.GetComponent<X_CharacterAsset>() &&
            hitAsset.GetComponent<X_CharacterAsset>().Fraction != Fraction)
        {
            FaceTarget(hitAsset.anatomy.bodyCenter.position);
        }
        // Melee force is AttackPower * 2000 along direction; attackPower 20 gives a force of
        // 40000.
        DealDamage(hitAsset, AttackPower, direction, false, AttackPower * 2000);
    }

    /**
     * This method is called in multiplayer and when the player is the one shooting.
     */
    private Vector3[] GetShootStartPos()
    {
        // Unlike IsFirstPerson, this only needs the first-person model to be active, not its
        // weapon.
        var isFirst = _animation.modelFirstperson && _animation.modelFirstperson.gameObject.activeSelf;
        shootingPositions.Clear();
        if (isFirst)
        {
            foreach (var muzzle in anatomy.muzzlesFirstpersonPositions)
            {
                shootingPositions.Add(muzzle);
            }
        }
        else
        {
            foreach (var muzzle in anatomy.muzzles)
            {
                shootingPositions.Add(muzzle.position);
            }
        }
        // Falls back to the body centre when no muzzle is listed, so the array always has at least
        // one entry and Shoot can read shootPos[0].
        if (shootingPositions.Count == 0)
        {
            shootingPositions.Add(anatomy.bodyCenter.position);
        }
        return shootingPositions.ToArray();
    }
    private Quaternion GetShootRotation()
    {
        // In first person the shot takes the weapon holder's rotation; otherwise it takes the
        // character's rotation.
        return IsFirstPerson() ? _animation.modelFirstperson.GetWeaponFirstperson().weaponModelHolder.transform.rotation : transform.rotation;
    }

    // Simulates the animation of the weapon model when in first person
    // gets triggered when sending packages to the server (when the shot comes the weapon position is in the same state as before it was fired)
    private System.Collections.IEnumerator ShootCameraAnimRoutine()
    {
        // Lerp clamps t, so overshooting 1 holds the full offset. Each phase takes about 1 /
        // recoilSpeed seconds: 0.125 s out and 0.125 s back at speed 8.
        Vector3 targetOffset = -Vector3.forward * cameraRecoilAmount;
        float t = 0;
        while (t < 1)
        {
            RecoilOffset = Vector3.Lerp(Vector3.zero, targetOffset, t);
            t += Time.deltaTime * recoilSpeed;
            yield return null;
        }
        while (t > 0)
        {
            RecoilOffset = Vector3.Lerp(Vector3.zero, targetOffset, t);
            t -= Time.deltaTime * recoilSpeed;
            yield return null;
        }
    }

    protected override void Dismount(X_Asset toDismountFrom, bool setAtDismountPosition)
    {
        base.Dismount(toDismountFrom, setAtDismountPosition);
        // Animation and aggression are reset after the base dismount.
        HardResetAnimation();
    }

    Transform PlayerShootSnap()
    {
        // With snapping off the player shoots straight with the given rotation.
        if (!snapToAttack) return null;

        List<X_CharacterAsset> hitAssets = new List<X_CharacterAsset>();
        float boundLengthMultiplier = anatomy.GetCachedMaxWidthBounds() * 5;
        // Seven lines fan out sideways. With width factor 2 the offsets are -6, -4, -2, 0, 2, 4
        // and 6, each reaching 20 units along local -z from the body centre.
        float[] linecastOffsets = { -3 * boundLengthMultiplier, -2 * boundLengthMultiplier, -boundLengthMultiplier, 0, boundLengthMultiplier, 2 * boundLengthMultiplier, 3 * boundLengthMultiplier };
        foreach (var lineCastOffset in linecastOffsets)
        {
            RaycastHit hit;
            var startPos = anatomy.bodyCenter.position;
            var endPos = startPos + transform.TransformDirection(lineCastOffset, 0, -boundLengthMultiplier * 10);
            Debug.DrawLine(startPos, endPos, Color.yellow);
            if (Physics.Linecast(startPos, endPos, out hit) &&
                hit.transform.GetComponent<X_CharacterAsset>())
            {
                hitAssets.Add((hit.transform.GetComponent<X_CharacterAsset>()));
            }
        }

        X_CharacterAsset closestTarget = null;
        foreach (var hitAsset in hitAssets)
        {
            // Keeps the nearest candidate of another faction; the skip test compares distances
            // only against an already chosen target.
            if (closestTarget != null && Vector3.Distance(transform.position, hitAsset.transform.position) >= Vector3.Distance(transform.position, closestTarget.transform.position)) continue;
            if (hitAsset.Fraction != Fraction)
            {
                closestTarget = hitAsset;
            }
        }
        // The aim point is the chosen target's body centre, or null when none was found.
        return closestTarget ? closestTarget.anatomy.bodyCenter : null;
    }

    private void UpdateTargetRotation()
    {
        if (Head.transform.rotation == targetHeadRotation) return;
        // The head turns at most 180° per second, so a 90° turn takes half a second.
        Head.transform.rotation = Quaternion.RotateTowards(Head.transform.rotation, targetHeadRotation, Time.deltaTime * ROTATION_SPEED);
    }

    public void SetTargetRotation(Vector3 facingTarget)
    {
        // The target point is flattened to head height so only yaw changes. The 180° flip points
        // local -z at the target, and the head then eases there in UpdateTargetRotation.
        targetHeadRotation = Quaternion.LookRotation(new Vector3(facingTarget.x, Head.position.y, facingTarget.z) - Head.position) * Quaternion.Euler(0, ROTATION_SPEED, 0);
    }

    public void FaceTarget(Vector3 facingTarget)
    {
        // Same target as SetTargetRotation, but applied to the head at once.
        targetHeadRotation = Quaternion.LookRotation(new Vector3(facingTarget.x, Head.position.y, facingTarget.z) - Head.position) * Quaternion.Euler(0, ROTATION_SPEED, 0);
        Head.transform.rotation = targetHeadRotation;
    }

    #endregion

    #region Shooting

    /**
     * This method is always called in multiplayer. This function is called on the client who shoots and
     * also for the other players when they receive a shoot event. startTime is the time in seconds when this event
     * happend, 0 is the time of the start of the session.
     */
    public void Shoot(Vector3[] shootPos, Quaternion forwardRot, bool invertFace, float startTime)
    {
        // No shot fires while the behavior is in ActionState.Other.
        if (Behavior.actionState == ActionState.Other) return;
        var isFirst = IsFirstPerson();
        // Find target transform to shoot at
        Transform targetTransform;
        // The local player aims with PlayerShootSnap; other characters aim at their behavior's
        // attacking target.
        if (this == game.assets.currentPlayerAsset)
        {
            targetTransform = PlayerShootSnap();
        }
        else
        {
            targetTransform = Behavior.AttackingTarget ? Behavior.AttackingTarget.anatomy.bodyCenter : null;
        }
        // With a target, the rotation looks from the target toward the first muzzle, which fits
        // the -z-forward convention.
        forwardRot = targetTransform ? Quaternion.LookRotation(shootPos[0] - targetTransform.position) : forwardRot;
        foreach (var pos in shootPos)
        {
            Projectile projectilePooled = projectilePool.GetPooledObject();
            var scaleMultiplier = createdScale.x / startScale.x;
            // On the master client, a non-player character with no target leaves here. No
            // projectile is initialized and no muzzle flash plays.
            if (!networking.IsPlayer && targetTransform == null && PhotonNetwork.isMasterClient) return;
            projectilePooled.InitProjectile(pos, forwardRot, startTime, scaleMultiplier, this, targetTransform, invertFace);

            if (isFirst)
            {
                // One recoil coroutine starts per muzzle; all of them write the same RecoilOffset.
                StartCoroutine(ShootCameraAnimRoutine());
            }
        }
        if (isFirst)
        {
            var firstpersonAnimation = _animation.modelFirstperson.GetWeaponFirstperson();
            // The first-person "Shoot" trigger fires only when the weapon has a muzzle flash.
            if (firstpersonAnimation && firstpersonAnimation.muzzleFlash)
            {
                firstpersonAnimation.muzzleFlash.Flash();
                if (firstpersonAnimation.weaponModelHolderAnimator)
                {
                    firstpersonAnimation.weaponModelHolderAnimator.SetTrigger("Shoot");
                }
            }
        }
        if (_animation.muzzleFlash)
        {
            _animation.muzzleFlash.Flash();
        }
    }

    #endregion

    #region Damage Management

    public override void TakeDamage(float damage, string attackType = "none", X_FractionAsset damageMaker = null)
    {
        // Friendly fire is dropped before the behavior hears of it; a null damageMaker always
        // passes.
        if (damageMaker && damageMaker.Fraction == Fraction) return;
        // The behavior is told before the base mount check, so a mounted character's behavior
        // still learns of damage the base then ignores.
        Behavior.NotifyDamageTaken(damageMaker);
        base.TakeDamage(damage, attackType, damageMaker);
    }

    public override void OnDead()
    {
        base.OnDead();
        // Powerup routines stop after the base death handling.
        ClearPowerups();
    }

    private void ClearPowerups()
    {
        // Each routine is stopped through game and its handle is nulled, so later checks see no
        // active powerup.
        if (shieldPowerupRoutine != null)
        {
            game.StopCoroutine(shieldPowerupRoutine);
            shieldPowerupRoutine = null;
        }

        if (jumpPowerupRoutine != null)
        {
            game.StopCoroutine(jumpPowerupRoutine);
            jumpPowerupRoutine = null;
        }

        if (ragePowerupRoutine != null)
        {
            game.StopCoroutine(ragePowerupRoutine);
            ragePowerupRoutine = null;
        }

        if (speedPowerupRoutine != null)
        {
            game.StopCoroutine(speedPowerupRoutine);
            speedPowerupRoutine = null;
        }
    }

    #endregion
}
