using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Spinner of the creator lists. It turns while its object is active, 100 degrees a second
    /// like LoadingHolder's spinner; the list deactivates it when loading ends.
    /// </summary>
    public class CreatorLoadingIndicator : MonoBehaviour
    {
        public void StartLoading()
        {
            gameObject.SetActive(true);
            transform.localRotation = Quaternion.identity;
        }

        private void Update()
        {
            transform.Rotate(0f, 0f, -100f * Time.deltaTime);
        }
    }
}
