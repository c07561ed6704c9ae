/*
 * Syncs an asset's position and rotation: the owner streams both, and remote clients move toward
 * them. Each received packet yields a velocity that covers 63% of the remaining gap within one
 * send interval, and Update applies it every frame. If no packet has arrived for 2.5 send
 * intervals, the asset stops and eases slowly to the last position. Rotation always lerps toward
 * the last received value, more slowly for vehicles. Teleport jumps straight to a position and
 * discards packets stamped before it.
 */
using JetBrains.Annotations;
using Talnovo.Multiplayer;
using UnityEngine;


namespace Talnovo.Multiplayer {
    public class X_Sync_Transform : X_Sync {
        private Vector3 syncPos;
        private Quaternion syncRot;
        private Vector3 tempMoveSpeed;
        private float lastRecieveTime;
        private float lastTeleportTime;

        private float posLerp = 0.63f;
        private float rotLerp = 19;
        private float rotLerpVehicleDamp = 0.3f;
        
        // INIT //////////////////////////////////////////////////////
        public override void Initialization(X_Asset asset) {
            
            base.Initialization( asset );
            if ( !isInit ) return;

            syncPos = asset.transform.position;
            syncRot = asset.transform.rotation;

            if ( asset is X_VehicleAsset ) rotLerp *= rotLerpVehicleDamp; //slow down remote vehicles' rotations
            
            // Resets the targets to the current pose when play resumes, so remote copies don't
            // head for targets recorded before the switch.
            game.gui.onSwitchToPlayPlay.AddListener( ResetSyncPosRot );
        }

        // UPDATE //////////////////////////////////////////////////////
        void Update() {
            if ( !isInit || game.gui.guiSubState == GuiSubState.playSelect ) return;
            bool iOwnIt = asset.networking.isMine;
            if ( Game.game.gui.guiState == GuiState.play ) {
                // Remote copies are kinematic so physics doesn't fight the network-driven
                // movement; owned assets are kinematic only while dead.
                asset._rigidbody.isKinematic = !iOwnIt || asset.isDead;
                if ( !iOwnIt ) {
                    UpdatePosition();
                    UpdateRotation();
                } 
            }
        }
        
        private void UpdatePosition() {
            if ( !RecievedNewUpdates() ) {
                Stand();
                return;
            }
            asset.transform.position += tempMoveSpeed * Time.deltaTime;
        }

        private void Stand() {
            tempMoveSpeed = Vector3.zero;
            // With Time.deltaTime as the factor, the gap shrinks by about 1.7% per frame at 60
            // fps, which gives a slow settle.
            asset.transform.position = Vector3.Lerp(asset.transform.position, syncPos, Time.deltaTime);
        }
        
        private void UpdateRotation() {
            asset.transform.rotation = Quaternion.Lerp(asset.transform.rotation, syncRot, Time.deltaTime * rotLerp);
        }

        // MULTIPLAYER (BASE OVERRIDES) ///////////////////////////////
        protected override void Send( PhotonStream stream, PhotonMessageInfo info ) {
            stream.SendNext( asset.transform.position );
            stream.SendNext( asset.transform.rotation );
            syncPos = asset.transform.position;
            syncRot = asset.transform.rotation;
        }

        protected override void Recieve( PhotonStream stream, PhotonMessageInfo info ) {
            if ( (float)info.timestamp < lastTeleportTime ) return; // discard old network updates
            lastRecieveTime = Time.time;
            syncPos = (Vector3)stream.ReceiveNext();
            // Example: sendRate 10 and a 1 m gap give 0.63 × 1 × 10 = 6.3 m/s, which covers 0.63 m
            // in the 0.1 s until the next packet.
            tempMoveSpeed = posLerp * (syncPos - asset.transform.position) * PhotonNetwork.sendRate;
            syncRot = (Quaternion)stream.ReceiveNext();
        }
        
        private bool RecievedNewUpdates() {
            // With sendRate 10 the window is 0.1 × 2.5 = 0.25 s.
            return Time.time - lastRecieveTime < 1f / PhotonNetwork.sendRate * 2.5f;
        }
        
        /// <summary>
        /// Doesn't slide into the new position, but jumps.
        /// </summary>
        public void Teleport(Vector3 pos, float netTime) {
            asset.transform.position = pos;
            syncPos = pos;
            tempMoveSpeed = Vector3.zero;
            lastRecieveTime = Time.time;
            // Recieve drops packets stamped before netTime, so positions sent before the teleport
            // can't pull the asset back.
            lastTeleportTime = netTime;
        }

        private void ResetSyncPosRot() {
            syncPos = asset.transform.position;
            syncRot = asset.transform.rotation;
        }

        private void OnDestroy() {
            // The listener is added only after a successful initialization, so its removal is
            // guarded the same way.
            if ( isInit && game != null && game.gui != null ) game.gui.onSwitchToPlayPlay.RemoveListener( ResetSyncPosRot );
        }
        
        protected override bool IsNeededOnAsset() {
            return asset.moveable;
        }
    }
}
