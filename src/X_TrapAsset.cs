using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trap that damages every character inside its trigger once per second and plays its attack
/// animation while anything is inside.
/// </summary>
public class X_TrapAsset : X_Asset {
    public X_TrapCollider trapCollider;

    public float attackPower = 20f;

    private float currentTimeout;

    private bool isIdleAnimation;

    public X_TrapAsset() {}

    public override void Initialization(Game game, int id = -1) {
        base.Initialization(game, id);

        SetIdle();

        // The check runs after SetIdle, so a missing collider fails only after the animation has
        // started.
        if (trapCollider == null) throw new MissingComponentException("Trap must have a trap collider set.");
    }


    public override void Update() {
        base.Update();

        UpdateDamage();
        UpdateAnimation();
    }

    // Cleared before each physics step. OnTriggerStay refills the set during physics, so the set
    // holds the hits of the latest physics step, also in frames without one.
    private void FixedUpdate() {
        trapCollider.ClearHitAssets();
    }

    private void UpdateDamage() {
        currentTimeout -= Time.deltaTime;
        if (currentTimeout > 0) return;
        
        
        // Fixed one-second damage interval. Each character takes attackPower per tick, e.g. 20
        // damage per second.
        currentTimeout = 1;
        HashSet<X_CharacterAsset> hits = trapCollider.GetHitAssets();
        
        foreach (X_CharacterAsset hit in hits) {
            hit.TakeDamage(attackPower);
        }
    }

    private void UpdateAnimation() {
        bool isColliding = trapCollider.GetHitAssets().Count > 0;
        
        if (isColliding && isIdleAnimation) {
            SetAttacking();
        }

        if (!isColliding && !isIdleAnimation) {

            // Waits for animation of attack to be finished before going back to idle
            if (_animation.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) return;

            SetIdle();
        }
    }

    private void SetIdle() {
        isIdleAnimation = true;
        _animation.PlayAnimation("idle");
    }

    private void SetAttacking() {
        isIdleAnimation = false;
        _animation.PlayAnimation("attack");
    }
}
