/*
 * Asks for confirmation through a modal before deleting a draft, then raises onDeletion.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public class DeleteDraftButton : MonoBehaviour
    {
        [SerializeField]
        private Modal modal;
        [SerializeField]
        private UnityEvent onDeletion;
        private Action<GameDetails> deleteDraftAction;

        public void ShowDeleteConfirmationPopup(GameDetails draft)
        {
            modal.SetTitle("Confirm draft deletion");
            modal.SetMessage("Are you sure that you want to delete this draft? This is irreversible!");

            // The deleting delegate is built once and reused; each popup wraps it with the draft
            // being shown at that time.
            if (deleteDraftAction == null)
            {
                deleteDraftAction = d =>
                {
                    // A null draft is skipped, but onDeletion is still raised.
                    d?.DeleteDraft();
                    onDeletion?.Invoke();
                };
            }
            
            modal.ShowModal(() => deleteDraftAction.Invoke(draft));
        }
    }
}
