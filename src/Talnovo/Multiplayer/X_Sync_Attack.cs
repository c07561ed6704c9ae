/*
 * Relays attack actions (switching to attack or idle, dealing damage, shooting projectiles) as
 * RPCs to other clients, where each is applied through the asset's character asset. Every send
 * targets only others, and most receivers return until Initialization has set isInit.
 */
using JetBrains.Annotations;
using UnityEngine;
namespace Talnovo.Multiplayer
{
    public class X_Sync_Attack : X_Sync
    {
        public void GoAttack() {
            photonView.RPC("RpcGoAttack", PhotonTargets.Others);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcGoAttack() {
            // Checks that an asset is set, not isInit, unlike the other handlers.
            if (!asset) return;
            asset.characterAsset.Behavior.GoAttack();
        }

        public void GoIdle() {
            photonView.RPC("RpcGoIdle", PhotonTargets.Others);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcGoIdle() {
            if (!isInit) return;
            asset.characterAsset.Behavior.GoIdle();
        }

        public void DealDamage(int hitAssetID, float damage, Vector3 direction, bool projectile, float force) {
            // Sends the hit asset's id with the damage values so each receiver can apply the same
            // hit.
            photonView.RPC("RpcDealDamage", PhotonTargets.Others, hitAssetID, damage, direction, projectile, force);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcDealDamage(int hitAssetID, float damage, Vector3 direction, bool projectile, float force) {
            if (!isInit) return;
            asset.characterAsset.DealDamage(hitAssetID, damage, direction, projectile, force);
        }

        public void ShootProjectile(Vector3[] startPos, Quaternion forwardRot, bool invertFace, float startTime) {
            // The receiver takes startTime as its netTime parameter.
            photonView.RPC("RpcShootProjectile", PhotonTargets.Others, startPos, forwardRot, invertFace, startTime);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcShootProjectile(Vector3[] startPos, Quaternion forwardRot, bool invertFace, float netTime) {
            if (!isInit) return;
            // The null-conditional call skips the shot when characterAsset is null.
            asset.characterAsset?.Shoot(startPos, forwardRot, invertFace, netTime);
        }

        protected override bool IsNeededOnAsset() {
            // Kept on character assets and on X_Tank instances.
            return asset.characterAsset || (asset is X_Tank);
        }
    }
}
