using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Overlay with the details of one game template, shown while the template opens in the
    /// editor; Gui hides it again when the editor goes back to the creator.
    /// </summary>
    public class TemplateDetailsOverlay : MonoBehaviour
    {
        private Game game;

        public void Initialization(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// The template's scene data is a save game without an id, so the game it starts is a new
        /// draft; the editor opens when the restore ends.
        /// </summary>
        public void Open(TemplateDetails templateDetails)
        {
            gameObject.SetActive(true);
            game.loadedTemplate = templateDetails.templateData.title;
            PhotonConnect.StartOfflineMode();
            Talnovo.SceneManagement.SceneLoader.LoadSavegame(JsonUtility.FromJson<SaveGame>(templateDetails.templateData.json_template_data));
        }
    }
}
