/*
 * Streams the asset's current hitpoints from its owner and writes the received value on other
 * clients; it is added only to assets whose starting powers include x_showhealthpoints.
 */
using UnityEngine;

namespace Talnovo.Multiplayer {

    public class X_Sync_Health : X_Sync {
        // MULTIPLAYER (BASE OVERRIDES) ///////////////////////////////
        protected override void Send(PhotonStream stream, PhotonMessageInfo info) {
            stream.SendNext(asset.CurrentHitpoints);
        }

        protected override void Recieve(PhotonStream stream, PhotonMessageInfo info) {
            if ( !isInit ) return;
            asset.CurrentHitpoints = (float) stream.ReceiveNext();
        }
        
        protected override bool IsNeededOnAsset() {
            return asset.powers.HasStartingPower("x_showhealthpoints");
        }

    }
}
