/*
 * Shows the owner's nickname above remote players' avatars and colors it by whether they share the
 * local player's fraction, then keeps it facing the active camera. Update refreshes the text,
 * color, visibility and position about once a second, and LateUpdate turns the label toward the
 * camera every frame. The component is added only to playable assets outside offline mode, and
 * destroying it also destroys the label's parent canvas.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Multiplayer {
    public class X_Sync_PlayerName : X_Sync {
        [SerializeField] private Color textColorAlly = Color.white;
        [SerializeField] private Color textColorEnemy = new Color(0.93f, 0.1f, 0.1f);
        [SerializeField] private float textDistanceFromHead = 0.63f;
        [SerializeField] private Text playerName;
        
        private const float CHECK_NAME_INTERVALL = 1;
        
        private Transform camTransform;
        private GameObject canvas;
        private float t;
        
        public override void Initialization(X_Asset asset) {
            // Cached before the base call so OnDestroy has the canvas even if isInit stays false.
            canvas = playerName.transform.parent.gameObject;
            base.Initialization(asset);
            if (!isInit) return;
            camTransform = Game.game.controls.cameras.activeCamera.transform;
        }
        
        private void Update() {
            if ( !isInit ) return;
            CheckPlayerName();
        }

        private void LateUpdate() {
            if ( !isInit ) return;
            TextFaceCamera();
        }

        private void CheckPlayerName() {
            t += Time.deltaTime;
            // The timer must pass one second first, so the label is not updated until about a
            // second after start.
            if ( t > CHECK_NAME_INTERVALL ) {
                SetPlayerName();
                t = 0;
            }
        }

        private void SetPlayerName() {
            if (!networking.isMine && networking.IsPlayer) { 
                playerName.gameObject.SetActive( true );
                playerName.text = networking.owner.NickName;
                bool isEnemy = asset.FractionAsset.Fraction !=
                               game.assets.CurrentPlayerFraction;
                playerName.color = isEnemy ? textColorEnemy : textColorAlly;
                // Dead players' labels lose 0.36 alpha, so white drops from alpha 1 to 0.64.
                if ( asset.isDead ) playerName.color -= new Color(0,0,0,0.36f);
            }
            else {
                playerName.gameObject.SetActive( false );
                return;
            }
            playerName.transform.position = asset.anatomy.GetUpperCenterBound( textDistanceFromHead );
        }

        private void TextFaceCamera() {
            // Re-read each frame so the label follows whichever camera is currently active.
            camTransform = Game.game.controls.cameras.activeCamera.transform;
            playerName.transform.rotation = camTransform.rotation;
        }

        protected override bool IsNeededOnAsset() {
            return asset.FractionAsset?.isPlayable == true && !PhotonNetwork.offlineMode;
        }
        
        private void OnDestroy() {
            Destroy(canvas);
        }
    }
}
