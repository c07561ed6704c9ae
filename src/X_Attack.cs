/*
 * Drives an attacker that walks to a target and strikes on a cooldown. While active it calls
 * GetClosestTarget, walks with the base walk until a collision with that target sets
 * isCloseEnough, then starts attacks no faster than attackCD allows. Each attack plays the asset's
 * attack animation and spawns the asset's attack prefab, whose cooldown becomes the new attackCD.
 * When the asset has no attack animation, DefaultAttackAnimation moves the rigidbody back and then
 * forward along attackCurve. Attack and DefaultAttackAnimation share startPos, target and state.
 */
using System;
using UnityEngine;

public class X_Attack : X_Walk
{
    public float startedAttack;
    /// <summary>
    /// This starts at 2 and is replaced by each spawned attack's cooldown.
    /// </summary>
    private float attackCD = 2;
    public bool isAttacking;
    private float lastAttackTime;
    private Vector3 startPos;
    private Vector3 target;
    /// <summary>
    /// The lunge cycles Passive, then Retreat, then Engage, then back to Passive.
    /// </summary>
    private AttackAnimationState state = AttackAnimationState.Passive;
    private bool isCloseEnough;
    protected float tolerance = 0.1f;
    public AnimationCurve attackCurve;
    public float attackDuration = 0.5f;

    private Attack currentAttack;

    private const float TARGET_SWITCHED_TIME = 0f;
    private const float TARGET_SWITCH_CD_TIME = 3f;


    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
    }

    public override void Recycle()
    {
        base.Recycle();
        // After recycling, the asset must collide with its target again before it attacks.
        isCloseEnough = false;
    }

    protected virtual void OnNoEnemyFound()
    {
        isActive = false;
    }

    private void Update()
    {
        if (asset.isDead)
        {
            return;
        }
        if (asset.attackPrefab == null)
        {
            return;
        }
        if (isActive)
        {
            // This compares against absolute Time.time, so after the first three seconds of play
            // the target is looked up again on every Update.
            if (currentTarget == null || Time.time > TARGET_SWITCH_CD_TIME)
            {
                currentTarget = GetClosestTarget();
                if (currentTarget == null)
                {
                    OnNoEnemyFound();
                }
            }

            if (currentTarget != null)
            {
                if (asset.moveable)
                {
                    if (!isCloseEnough)
                    {
                        isActive = true;
                        base.Update();
                    }

                    // The scripted lunge runs only without an attack animation and only within
                    // attackDuration of the attack's start.
                    if (!asset._animation.HasAttackAnimation() && isAttacking && Time.time < startedAttack + attackDuration)
                    {
                        DefaultAttackAnimation();
                    }
                }
                this.Attack();
            }
        }
        else
        {
            // An inactive attacker sets its run animation to zero.
            asset._animation.Run(0f);
        }
    }

    public override void DoPower()
    {
        base.DoPower();
    }

    private void DefaultAttackAnimation()
    {
        // The pre-target point is one unit from startPos, directly away from the target. For a
        // start of (0,0,0) and a target of (4,0,0), it is (-1,0,0).
        Vector3 preTarget = (target - startPos).normalized * -1f + startPos;
        Vector3 to = this.asset.transform.position;

        preTarget.y = 0;

        float attackCurveValue = 0f;
        // The curve input runs from 0 to 1 over attackDuration since the last attack.
        attackCurveValue = attackCurve.Evaluate((Time.time - lastAttackTime) / attackDuration);

        if (state == AttackAnimationState.Retreat)
        {
            // During the retreat, curve values from 0 to 0.5 map from startPos to the pre-target
            // point.
            to = startPos + (preTarget - startPos) * attackCurveValue * 2f;
            if (attackCurveValue >= 0.5f)
            {
                state = AttackAnimationState.Engage;
            }
        }
        else if (state == AttackAnimationState.Engage)
        {
            // During the engage, curve values from 0.5 to 1 map from the pre-target point to the
            // target.
            to = preTarget + (target - preTarget) * (attackCurveValue - 0.5f) * 2f;
            if (attackCurveValue >=  0.99f)
            {
                state = AttackAnimationState.Passive;
            }
        }

        // The lunge always places the rigidbody at height zero.
        to.y = 0;
        this.asset._rigidbody.MovePosition(to);

        // This vector points from the target toward the asset, with its height removed.
        Vector3 rotVec = (target - this.asset._rigidbody.position) * -1f;
        rotVec.y = 0;
        Quaternion rot = Quaternion.LookRotation(rotVec);
        // The turn fraction is 30 × deltaTime, which is 0.5 per frame at 60 fps.
        this.asset._rigidbody.MoveRotation(Quaternion.Slerp(asset.transform.rotation, rot, 30f * Time.deltaTime));
    }

    public override void Collide(Collision hit)
    {
        base.Collide(hit);
        X_Asset hitAsset = hit.gameObject.GetComponent<X_Asset>();
        // Targets are matched by GetId. Once set, isCloseEnough stays true until Recycle.
        if (null != currentTarget && null != hitAsset && hitAsset.GetId() == currentTarget.GetId())
        {
            isActive = true;
            isCloseEnough = true;
        }
    }

    private void Attack()
    {
        if (Time.time < lastAttackTime + attackCD)
        {
            return;
        }

        if (isCloseEnough)
        {
            isAttacking = true;
            lastAttackTime = Time.time;
            asset._animation.Run(0f);
            attackDuration = asset._animation.Attack();
            // An attack animation that reports a zero duration falls back to 0.5 seconds.
            if (Math.Abs(attackDuration) < 0.00001f)
            {
                attackDuration = 0.5f;
            }

            if (asset.moveable)
            {
                RotateSourceTowards(currentTarget.anatomy.bodyCenter.transform.position - asset.transform.position);
            }

            // The lunge endpoints are captured only when no lunge is running, so a lunge in
            // progress keeps its own endpoints.
            if (state == AttackAnimationState.Passive)
            {
                startPos = transform.position;
                target = currentTarget.transform.position;
                state = AttackAnimationState.Retreat;
                startedAttack = Time.time;
            }

            // The prefab is spawned at the world origin with identity rotation.
            GameObject attack = Instantiate(asset.attackPrefab, new Vector3(), Quaternion.identity);
            Attack attackScript = attack.GetComponent<Attack>();
            currentAttack = attackScript;
            attackCD = currentAttack.cooldown;
            Destroy(navAgentObject);
        }
        else
        {
            // When the attacker is not close, the attack flags are reset so the scripted lunge
            // stops.
            isAttacking = false;
            startedAttack = 0;
        }
    }
}
