/*
 * Forwards show and hide calls to one DesktopKeyNotification; a null target keeps the popup at its
 * current position.
 */
using UnityEngine;

namespace Talnovo.UI
{
    public class DesktopKeyNotifications : MonoBehaviour
    {
        [SerializeField] DesktopKeyNotification desktopKeyNotification;

        public void ShowNotification(string message, KeyCode keyCode, Transform targetTransform = null)
        {
            desktopKeyNotification.ShowNotification(message, keyCode, targetTransform);
        }

        public void HideNotification()
        {
            desktopKeyNotification.HideNotification();
        }
    }
}
