using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Card of a game template in the drafts list; the tutorial switches its highlight on, and
    /// Reset switches it off again.
    /// </summary>
    public class TemplateDetails : MonoBehaviour
    {
        public GameObject highlight;

        public void Reset()
        {
            highlight.SetActive(false);
        }
    }
}
