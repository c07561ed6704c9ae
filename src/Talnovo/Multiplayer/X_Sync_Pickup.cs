/*
 * Tells other clients that a pickup was collected and replays the collection there. The RPC can
 * arrive before the pickup's power or the picker asset exists. A coroutine run on the game object
 * therefore waits frame by frame until the first power is present and the picker id resolves. It
 * then calls PickUp on that power.
 */
using JetBrains.Annotations;
using System.Collections;
using UnityEngine;

namespace Talnovo.Multiplayer {
    public class X_Sync_Pickup : X_Sync {
        
        private X_GetPickedUp pickup;
        private WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();
        
        public void PickedUp( X_FractionAsset picker ) {
            photonView.RPC("RpcPickedUp", PhotonTargets.Others, picker.id);
        }
        
        [PunRPC, UsedImplicitly]
        private void RpcPickedUp(int pickerID) {
            if (!isInit) return;
            game.StartCoroutine(WaitForPickupPowerExisting(pickerID));
        }

        private IEnumerator WaitForPickupPowerExisting(int pickerID) {
            while ( asset?.powers?.powers.Count == 0) yield return waitFrame;
            pickup = asset.powers.GetPower(0) as X_GetPickedUp;
            X_FractionAsset picker = null;
            while ( !picker ) {
                yield return waitFrame;
                picker = Game.game.assets.GetFractionAssetById(pickerID);
            }
            pickup.PickUp(picker);
        }

        protected override bool IsNeededOnAsset() {
            return asset as X_PickupAsset;
        }
    }
}
