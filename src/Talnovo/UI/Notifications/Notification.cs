using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI.Notifications
{
    /// <summary>
    /// Short message that shows for a few seconds and then hides again; a new message restarts
    /// the time.
    /// </summary>
    public class Notification : MonoBehaviour
    {
        [SerializeField]
        private Text message;

        [SerializeField]
        private float displayDuration = 3f;

        private Coroutine hideRoutine;

        public void ShowNotification(string message)
        {
            this.message.text = message;
            gameObject.SetActive(true);

            if (hideRoutine != null)
            {
                StopCoroutine(hideRoutine);
            }

            hideRoutine = StartCoroutine(HideRoutine());
        }

        private IEnumerator HideRoutine()
        {
            yield return new WaitForSeconds(displayDuration);
            gameObject.SetActive(false);
        }
    }
}
