using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Search bar of the creator UI.
    /// </summary>
    public class SearchBar : MonoBehaviour
    {
        private Game game;

        public void Initialization(Game game)
        {
            this.game = game;
        }
    }
}
