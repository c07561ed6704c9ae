/*
 * Keeps one speech-bubble marker tied to an asset on screen and updates it every physics step.
 * FixedUpdate hands the marker back to DialogueNotifications once the asset is null or dead, and
 * it hides the bubble beyond the display range. Otherwise it scales the bubble by distance, eases
 * it toward a point above the asset kept inside the screen margins, and turns its arrow toward the
 * asset's body center. A click starts dialogue only within talking range. Clamp halves the bubble
 * while its target is off screen.
 */
using Talnovo.Conditions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class DialogueNotification : MonoBehaviour
    {
        [HideInInspector]
        public X_Asset asset;
        
        [SerializeField]
        private RectTransform notification;
        [SerializeField]
        private Transform indicator;
        [SerializeField]
        private RectTransform rectTransform;
        [SerializeField]
        private Vector4 offset;

        private bool isClamped;

        [SerializeField]
        private DialogueNotifications dialogueNotifications;

        private bool isPulsating;

        /// <summary>
        /// These are world-unit ranges between player and asset. Beyond 15 the bubble hides, and
        /// within 5 it is drawn at 1.5 instead of 0.8 and clicks start dialogue.
        /// </summary>
        private const float DISPLAY_DISTANCE = 15;
        private const float TALKING_DISTANCE = 5;  //m
        public Text label;

        [UsedImplicitly]
        private void FixedUpdate()
        {
            // Remove the bubble if the asset is gone
            if(asset == null || asset.isDead) {
                dialogueNotifications.RemoveNotification(this);
                return;
            }
            
            var activeCamera = Game.game?.controls.cameras.activeCamera;
            if(activeCamera == null)
                return;

            var player = Game.game.assets.currentPlayerAsset;
            
            // Display the notification if the asset is within a distance
            var distanceToAsset = Vector3.Distance(player.transform.position, asset.transform.position);
            // Only the inner bubble is hidden, so FixedUpdate keeps running and shows it again
            // when the player comes back within range.
            if(distanceToAsset > DISPLAY_DISTANCE)
            {
                notification.gameObject.SetActive(false);
                return;
            }
            
            // If conditions allow, then show the dialogue notifications
            if (ConditionHandler.DialogueNotification.IsAllowed())
                notification.gameObject.SetActive(true);

            // Change the scale of the notification based on the distance to the player
            var scale = distanceToAsset > TALKING_DISTANCE ? 0.8f : 1.5f;
            transform.localScale = new Vector3(scale, scale);
            
            // Give the notification offset on the y axis so that it sits just above the head top
            var scaleFactor = Game.game.gui.GetCanvasScaleFactor();
            var position = Core.GetSafeScreenPosition(activeCamera, asset.anatomy.GetUpperCenterBound(0f));
            // The 50 is multiplied by the canvas scale factor here and divided by it again below,
            // so the lift is always 50 canvas units.
            position = new Vector3(position.x, position.y + (50 * scaleFactor), 0);

            // Notification is clamped when it is off screen
            Clamp(position.x < 0 || position.x > Screen.width || position.y < 0 ||
                  position.y > Screen.height);

            // Move the notification based on the clamp
            rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, new Vector2(
                Mathf.Clamp(position.x / scaleFactor, offset.x, Screen.width / scaleFactor - offset.y), 
                Mathf.Clamp(position.y / scaleFactor, offset.z, Screen.height / scaleFactor - offset.w)), 10 * Time.deltaTime);
            
            // Rotate the arrow indicator
            var indicatorDirection = (Vector3)Core.GetSafeScreenPosition(activeCamera, asset.anatomy.bodyCenter.position) - transform.position;
            // This is the angle in degrees from the marker to the body center, counter-clockwise
            // from the right. A straight-up direction such as (0, 1) gives 90.
            var indicatorRotation = Mathf.Atan2(indicatorDirection.y, indicatorDirection.x) * Mathf.Rad2Deg;
            indicator.transform.rotation = Quaternion.AngleAxis(indicatorRotation, Vector3.forward);
        }

        public RectTransform GetNotification()
        {
            return notification;
        }

        [UsedImplicitly]
        public void OnClick()
        {
            var player = Game.game.assets.currentPlayerAsset;
            
            var distanceToAsset = Vector3.Distance(player.transform.position, asset.transform.position);
            if(distanceToAsset > TALKING_DISTANCE)
                return;
            
            dialogueNotifications.StartDialogue(this);
        }

        private void Clamp(bool onOff)
        {
            // Each branch runs only when the clamped state flips, so repeated calls with the same
            // value change nothing.
            if (onOff && !isClamped)
            {
                isClamped = true;
                notification.localScale = new Vector3(0.5f, 0.5f, 1);
                isPulsating = false;
            }

            if (!onOff && isClamped)
            {
                isClamped = false;
                notification.localScale = Vector3.one;
                isPulsating = true;
            }  
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Reset()
        {
            // The asset's back reference is cleared first, so asset must still be set when Reset
            // is called. Clamp(false) then restores full size.
            asset.dialogueNotification = null;
            asset = null;
            Clamp(false);
        }
    }
}
