/*
 * Fills the list from the server in pages. LoadGames sends the request, and the reply handler
 * clones one card per game and moves the offset on by loadMoreAmount. The load-more button is
 * hidden while a request runs and reappears below the cards when the reply comes. A fresh search
 * calls ClearGames, then LoadGames.
 */
using System.Linq;
using Talnovo.Data;
using Talnovo.Web;
using UnityEngine;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Paged list of games from the server's games address. Each game is cloned from an inactive
    /// template; LoadMore asks for the next page with the fields of the last LoadGames.
    /// </summary>
    public class GamesList : List
    {
        [SerializeField]
        private GameDetails gameTemplate;

        /// <summary>
        /// Fields of the last LoadGames, kept so LoadMore repeats the same query; empty until the
        /// first load.
        /// </summary>
        private WebFormField[] formFields = new WebFormField[0];

        public override void LoadMore()
        {
            LoadGames(formFields);
        }

        public void ClearGames()
        {
            Offset = 0;

            // Only active cards are destroyed, so the inactive template under the same parent
            // survives for later clones.
            GameDetails[] games = gameTemplate.transform.parent.GetComponentsInChildren<GameDetails>();
            for (int i = 0; i < games.Length; i++)
            {
                if (games[i].gameObject.activeSelf)
                {
                    Destroy(games[i].gameObject);
                }
            }
        }

        public void LoadGames(params WebFormField[] webFormFields)
        {
            formFields = webFormFields;

            if (loadMoreButton != null)
            {
                loadMoreButton.gameObject.SetActive(false);
            }

            remoteJsonLoader.LoadedRemoteJson += RemoteJsonLoader_OnLoadedRemoteJson;

            remoteJsonLoader.LoadFromRemoteJson<GameDataWrapper>(URLs.GamesUrl, webFormFields.Concat(ADDITIONAL_FORM_FIELDS).ToArray());
        }

        private void RemoteJsonLoader_OnLoadedRemoteJson(object sender, LoadedRemoteJsonEventArgs loadedRemoteJsonEventArgs)
        {
            // Removing the handler here makes each subscription answer a single reply.
            remoteJsonLoader.LoadedRemoteJson -= RemoteJsonLoader_OnLoadedRemoteJson;

            GameDataWrapper gameDataWrapper = loadedRemoteJsonEventArgs.DeserializedObject as GameDataWrapper;
            if (gameDataWrapper?.array != null)
            {
                foreach (var gameData in gameDataWrapper.array)
                {
                    if (gameData == null)
                    {
                        continue;
                    }

                    GameObject newGame = Instantiate(gameTemplate.gameObject, gameTemplate.transform.parent);
                    newGame.SetActive(true);
                    newGame.GetComponent<GameDetails>().LoadGameData(gameData);
                }

                // The offset moves by the page size, not by the cards added: a page of 3 games
                // with loadMoreAmount 10 still adds 10.
                Offset += loadMoreAmount;
            }

            if (loadMoreButton != null)
            {
                loadMoreButton.transform.SetAsLastSibling();
                loadMoreButton.gameObject.SetActive(true);
            }
        }
    }
}
