using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// The creator's build view, whose tabs switch between its panels.
    /// </summary>
    public class BuildView : View
    {
        [SerializeField]
        private TalnovoUiTabs tabs;

        public TalnovoUiTabs GetTabs()
        {
            return tabs;
        }
    }
}
