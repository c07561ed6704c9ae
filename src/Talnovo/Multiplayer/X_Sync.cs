/*
 * Base class for per-asset Photon sync components. The photon view is turned off at instantiation
 * and turned back on in Initialization, where a subclass's IsNeededOnAsset decides whether the
 * component stays or destroys itself. Serialization goes to Send or Recieve only after init, and
 * the master client calls InitialSync for each player who connects.
 */
using JetBrains.Annotations;
using Photon;
using UnityEngine;
namespace Talnovo.Multiplayer
{
    public abstract class X_Sync: Photon.MonoBehaviour, IPunObservable
    {
        protected X_Asset asset;
        protected X_Asset_Networking networking;
        protected Game game;

        public bool isInit { get; set; }

        [UsedImplicitly]
        void OnPhotonInstantiate() {
            // Keeps the view from serializing before an asset has been assigned.
            photonView.enabled = false;
        }

        public virtual void Initialization(X_Asset asset) {
            game = Game.game;
            this.asset = asset;
            if (!IsNeededOnAsset()) {
                // isInit stays false here; Destroy takes effect at the end of the frame, so the
                // isInit checks still guard until then.
                Destroy(this);
            } else {
                networking = GetComponent<X_Asset_Networking>();
                photonView.enabled = true;
                isInit = true;
            }
        }

        [UsedImplicitly]
        void OnPhotonPlayerConnected(PhotonPlayer player) {
            // Only the master pushes the initial state to a new player.
            if (PhotonNetwork.isMasterClient) InitialSync(player);
        }

        void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
            if (!isInit) return;
            if (stream.isWriting) {
                Send(stream, info);
            } else {
                Recieve(stream, info);
            }
        }

        protected virtual void Send(PhotonStream stream, PhotonMessageInfo info) { }
        protected virtual void Recieve(PhotonStream stream, PhotonMessageInfo info) { }
        protected virtual void InitialSync(PhotonPlayer player) { }
        protected abstract bool IsNeededOnAsset();
    }
}
