using Talnovo.Data;
using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Card of a game template in the drafts list; the tutorial switches its highlight on, and
    /// Reset switches it off again. Opening the card opens its template in the editor.
    /// </summary>
    public class TemplateDetails : MonoBehaviour
    {
        public TemplateData templateData;

        public GameObject highlight;

        public void Reset()
        {
            highlight.SetActive(false);
        }
    }
}
