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
    }
}
