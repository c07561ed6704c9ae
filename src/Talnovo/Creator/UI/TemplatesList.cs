using System;
using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// List of game templates. ReparentedCreateNewTemplate tells listeners which card holds the
    /// "Create New" template once it has been moved to its place.
    /// </summary>
    public class TemplatesList : MonoBehaviour
    {
        public static event Action<TemplateDetails> ReparentedCreateNewTemplate;

        [SerializeField]
        private TemplateDetails createNewTemplate;

        [SerializeField]
        private Transform draftsList;

        /// <summary>
        /// Each time the list is shown, the "Create New" card goes to the top of the drafts list.
        /// </summary>
        private void OnEnable()
        {
            createNewTemplate.transform.SetParent(draftsList, false);
            createNewTemplate.transform.SetAsFirstSibling();
            ReparentedCreateNewTemplate?.Invoke(createNewTemplate);
        }
    }
}
