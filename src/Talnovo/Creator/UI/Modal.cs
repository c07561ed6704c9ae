using System;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Confirmation dialog of the creator: an AlertOverlay that runs the action given to ShowModal
    /// when the user confirms; cancelling only fades it out.
    /// </summary>
    public class Modal : AlertOverlay
    {
        public void ShowModal(Action onConfirm)
        {
            // AlertOverlay's cancel gives its calling button back; the modal has none, so its own
            // cancel button stands in.
            SetCallingButton(cancelButton);
            ResetConfirmButton();
            confirmButton.onClick.AddListener(() =>
            {
                UnsetCallingButton().FadeOut(0f);
                onConfirm();
            });
            FadeIn(1f);
        }
    }
}
