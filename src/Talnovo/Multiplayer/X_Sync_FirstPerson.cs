/*
 * Makes a remote player's back bone follow the camera rotation that the owning client streams, so
 * other players see that player's first-person aim on the avatar during attacks. Initialization
 * picks a bone and an Euler offset by asset slug, and removes the component before base setup when
 * no bone matches. The owner writes its first-person camera rotation in Send, and other clients
 * store it in syncLookRot in Recieve. LateUpdate runs after animation and blends the bone toward
 * that target only while the character's action state is Attack.
 */
using Talnovo.Ai;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Multiplayer {
    public class X_Sync_FirstPerson : X_Sync {
        private Transform camTransform;
        private Quaternion syncLookRot;
        private Transform backBone;
        private Vector3 backRotationShift;
        private Quaternion lastRotation;

        // INIT //////////////////////////////////////////////////////
        public override void Initialization( X_Asset asset ) {
            
            // ############################## NO BONE ##############################
            SetUpBackBone(asset);
            // Unknown slugs leave backBone unset, so the component destroys itself and the base
            // initialization never runs.
            if (!backBone) {
                Destroy(this);
                return;
            }

            base.Initialization( asset );
            if ( !isInit ) return;

            camTransform = Game.game.controls.cameras.playerCameraFirstperson.transform;
            // Seeds the target with the bone's current world rotation so LateUpdate has something
            // to aim at before the first packet arrives.
            syncLookRot = backBone.rotation;
        }

        // UPDATE //////////////////////////////////////////////////////
        void LateUpdate() {
            if ( !isInit ) return;
            // Only remote copies of player-controlled assets are driven; the owner and non-player
            // assets keep their animated pose.
            if ( asset.networking.isMine || !asset.networking.IsPlayer ) return;
            var attacking = asset.characterAsset.Behavior.actionState == ActionState.Attack;
            if ( !attacking ) return;

            // The per-slug offset lines the streamed camera rotation up with the bone's axes: (0,
            // 72, -90) for the trooper rigs, zero for the others.
            var lookRotation = syncLookRot * Quaternion.Euler( backRotationShift );

            // The animated local rotation is saved before being overwritten so it can be layered
            // back on top of the aim below.
            var tempRotation = backBone.localRotation;
            // Blends from last frame's aim rather than the animated pose, which smooths the result
            // across frames; at 60 fps the factor is 19/60 ≈ 0.32 per frame.
            backBone.rotation = Quaternion.Lerp( lastRotation, lookRotation , Time.deltaTime * 19);
            // Stored before the animation is multiplied back in, so the next frame blends from the
            // pure aim rotation.
            lastRotation = backBone.rotation;
            
            backBone.rotation *= tempRotation;
        }

        protected override bool IsNeededOnAsset() {
            // Needed only when a bone was found and the asset uses first-person joystick controls.
            return asset && backBone && asset.activeControls is X_Controls_Joystick_Firstperson;
        }
        
        // MULTIPLAYER (BASE OVERRIDES) ///////////////////////////////
        protected override void Send(PhotonStream stream, PhotonMessageInfo info) {
            stream.SendNext(camTransform.rotation);
        }

        protected override void Recieve(PhotonStream stream, PhotonMessageInfo info) {
            syncLookRot = (Quaternion) stream.ReceiveNext();
        }

        private void SetUpBackBone(X_Asset asset) {
            // Slugs on the same rig share a bone path; only the trooper rigs need a non-zero
            // offset.
            switch (asset.slug) {
                case "x_trooper_black":
                    backBone = asset.transform.Find("Animation/originalPrefab/Main/Pelvis/Spine/Shoulder");
                    backRotationShift = new Vector3(0,72, -90);
                    break;
                case "x_elitetrooper":
                    backBone = asset.transform.Find("Animation/originalPrefab/Main/Pelvis/Spine/Shoulder");
                    backRotationShift = new Vector3(0, 72, -90);
                    break;
                case "x_trooper_with_gun":
                    backBone = asset.transform.Find("Animation/originalPrefab/Main/Pelvis/Spine/Shoulder");
                    backRotationShift = new Vector3(0,72, -90);
                    break;
                case "x_white_trooper":
                    backBone = asset.transform.Find("Animation/originalPrefab/Main/Pelvis/Spine/Shoulder");
                    backRotationShift = new Vector3(0,72, -90);
                    break;
                case "x_apolloastronaut":
                    backBone = asset.transform.Find("Animation/originalPrefab/mixamorig:Hips/mixamorig:Spine");
                    backRotationShift = Vector3.zero;
                    break;
                case "x_military_soldier":
                    backBone = asset.transform.Find("Animation/originalPrefab/Armature/root/hips/spine/chest");
                    backRotationShift = Vector3.zero;
                    break;
                default:
                    break;
                
            }        
        }
    }
}
