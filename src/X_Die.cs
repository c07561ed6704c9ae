/*
 * Kills its asset when it falls below y -5 (unless it is a mounted fraction asset), runs out of
 * hitpoints, or belongs to the local player's fraction while the current player is dead. Dying
 * switches to a dead model, a "die" animation or Kill, then disables collision and physics and
 * starts a 15 s countdown, after which non-playable assets are removed. Snapshot restore makes the
 * asset alive again.
 */
using UnityEngine;

public class X_Die : X_Power {
    public static float DESPAWN_TIME = 15;
    X_FractionAsset asFractionAsset;

    float despawnTime;

    public X_Die() {
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        asFractionAsset = asset as X_FractionAsset;
        SetAlive();
    }

    public override void Loop() {
        base.Loop();
        CheckDead();
        CheckDespawn();
    }

    public override void DoPower() {
        base.DoPower();

        Die();
    }

    void CheckDead() {
        // Networked assets owned elsewhere are not judged here.
        if (asset.isDead || (asset.networking && !asset.networking.isMine)) {
            return;
        }

        if (transform.position.y < -5 && !(asset is X_FractionAsset && ((X_FractionAsset)asset).mountedOnAssetOther)) {
            DoPower();
        }
        else if (asset.CurrentHitpoints <= 0)
        {
            DoPower();
        }
        else if (game.assets.currentPlayerAsset?.isDead == true && asset.FractionAsset == Talnovo.Multiplayer.PhotonPlayers.myPlayerInfo.asset)
        {
            DoPower();
        }
    }

    void SetAlive()
    {
        asset.Collider.enabled = true;
        // Non-moveable assets stay kinematic after revival.
        asset._rigidbody.isKinematic = !asset.moveable;

        asset.isDead = false;
        despawnTime = DESPAWN_TIME;
    }

    protected void Die() {
        asset.isDead = true;
        asset.PlaySound("Die");

        // Fallbacks in order: the dead model, then a "die" animation parameter, then Kill.
        if (asset._animation.modelDead) {
            asset._animation.Rebind();
            asset._animation.SwitchModel(asset._animation.modelDead);
            asset._animation.PlayAnimation("idle");
        }
        else if (asset._animation.HasParameter("die")) {
            asset._animation.PlayAnimation("die");
        }
        else {
            asset.Kill();
        }

        asset.Collider.enabled = false;
        asset._rigidbody.isKinematic = true;

        asset.OnDead();

        despawnTime = DESPAWN_TIME;
    }

    public void CheckDespawn() {
        // Playable fraction assets are never despawned.
        if(!asset.isDead || (asFractionAsset && asFractionAsset.isPlayable))
        {
            return;
        }

        despawnTime -= Time.deltaTime;

        if (despawnTime <= 0)
        {
            game.assets.RemoveAsset(asset);
        }
    }
}
