using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Overlay with the details of one game template.
    /// </summary>
    public class TemplateDetailsOverlay : MonoBehaviour
    {
        private Game game;

        public void Initialization(Game game)
        {
            this.game = game;
        }
    }
}
