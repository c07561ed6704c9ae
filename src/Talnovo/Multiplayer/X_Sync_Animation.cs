/*
 * Syncs a character's "Forward" animator float on each serialization tick and relays jumps to
 * other clients as RPCs, run there through the asset's active joystick controls.
 */
using JetBrains.Annotations;
using UnityEngine;
namespace Talnovo.Multiplayer
{
    public class X_Sync_Animation : X_Sync
    {
        X_Controls_Joystick controller;

        public override void Initialization(X_Asset asset) {
            base.Initialization(asset);
            // The base may have destroyed this component, in which case isInit is false.
            if (!isInit) return;
            SetController();
        }

        void SetController() {
            if (controller) return;
            // Caches the active controls once found; the cast yields null if they are not a
            // joystick.
            if (asset.assetControls.Count > 0) controller = asset.assetControls[asset.GetActiveControlsIndex()] as X_Controls_Joystick;
        }
        
        public void Jump() {
            SetController();
            // Only other clients receive the RPC; the sender does not run RpcJump.
            photonView.RPC("RpcJump", PhotonTargets.Others);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcJump() {
            if (!isInit) return;
            SetController();
            controller.Jump();
        }

        protected override void Send(PhotonStream stream, PhotonMessageInfo info) {
            // Writes a nullable float that is null when any link in the chain is missing.
            stream.SendNext(asset?._animation?.animator?.GetFloat("Forward"));
        }

        protected override void Recieve(PhotonStream stream, PhotonMessageInfo info) {
            // The value is read before the null checks so the stream stays aligned with what was
            // sent.
            var forward = (float)stream.ReceiveNext();
            if (asset == null) return;
            if (asset._animation == null) return;
            if (asset._animation.animator == null) return;
            asset._animation.animator.SetFloat("Forward", forward);
        }

        protected override bool IsNeededOnAsset() {
            // Kept only on assets whose characterAsset converts to true.
            return asset.characterAsset;
        }
    }
}
