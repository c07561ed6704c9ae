/*
 * Replays a power on other clients by slug. DoPower sends an RPC, and each receiver waits until
 * the asset's power with that slug exists before triggering it. The component is added only to
 * assets that have starting powers.
 */
using System.Collections;
using JetBrains.Annotations;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Multiplayer {
    public class X_Sync_Power : X_Sync {
        
        public void DoPower(string slug) {
            photonView.RPC("RpcDoPower", PhotonTargets.Others, slug);
        }
        
        [PunRPC, UsedImplicitly]
        void RpcDoPower(string slug) {
            if ( !gameObject.activeInHierarchy ) return;
            StartCoroutine( WaitForDoPowerRoutine(slug) );
        }

        IEnumerator WaitForDoPowerRoutine(string slug) {
            yield return new WaitUntil( () => asset?.powers?.GetPowerBySlug(slug) );
            asset.powers.DoPower(asset.powers.GetPowerBySlug(slug));
        }
        
        protected override bool IsNeededOnAsset() {
            return asset.startingPowers.Length > 0;
        }
    }
}
