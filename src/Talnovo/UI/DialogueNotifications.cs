/*
 * Shows dialogue notifications linked to assets, and keeps hidden ones in a pool so they can be
 * reused instead of destroyed. AddNotification takes an instance from the pool, or clones the
 * serialized template when the pool is empty, links it to the asset in both directions and shows
 * it. RemoveNotification resets and hides the instance, then moves it back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.UI
{
    public class DialogueNotifications : MonoBehaviour
    {
        [SerializeField]
        DialogueNotification dialogueNotificationTemplate = null;

        List<DialogueNotification> dialogueNotifications = new List<DialogueNotification>();
        List<DialogueNotification> dialogueNotificationsPool = new List<DialogueNotification>();

        DialogueNotification GetDialogueNotificationFromPool()
        {
            DialogueNotification dialogueNotification;
            if(dialogueNotificationsPool.Count > 0)
            {
                // Takes the earliest-pooled entry; the Remove call below stops the next request
                // from picking it again.
                dialogueNotification = dialogueNotificationsPool[0];
            }
            else
            {
                dialogueNotification = Instantiate(dialogueNotificationTemplate);
                dialogueNotification.transform.localScale = Vector3.one;
                // Clones share the template's parent so they appear in the same container as the
                // template.
                dialogueNotification.transform.parent = dialogueNotificationTemplate.transform.parent;
            }

            // Take it out of the pool
            dialogueNotificationsPool.Remove(dialogueNotification);
            // Reset the state
            dialogueNotification.transform.localScale = Vector3.one;

            return dialogueNotification;
        }

        public void AddNotification(X_Asset asset)
        {
            DialogueNotification dialogueNotification = GetDialogueNotificationFromPool();
            dialogueNotification.asset = asset;
            // The back-reference lets the asset find its own notification.
            asset.dialogueNotification = dialogueNotification;

            dialogueNotifications.Add(dialogueNotification);

            dialogueNotification.Show();
        }

        public void RemoveNotification(DialogueNotification notification)
        {
            notification.Reset();
            notification.Hide();
            dialogueNotifications.Remove(notification);
            dialogueNotificationsPool.Add(notification);
        }

        public void StartDialogue(DialogueNotification dialogueNotification)
        {
            // Does nothing for a null notification or one with no asset.
            if(dialogueNotification?.asset == null)
            {
                return;
            }

            Game.game.gui.GetDialogue().Show();
            Game.game.gui.GetDialogue().GetDialogue().StartDialogue(dialogueNotification.asset);
        }

        public void Show()
        {
            gameObject.SetActive(true);

        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
