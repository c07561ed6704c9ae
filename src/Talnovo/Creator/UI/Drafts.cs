/*
 * Fills the drafts list with one clone of a GameDetails template per saved game.
 * LoadDraftsIntoList destroys the current clones and asks DraftsLoader for saves. The LoadedDrafts
 * event, subscribed only while this object is enabled, then starts a coroutine that builds one
 * entry per frame. Each entry gets the save serialized as scene data, its file creation date and,
 * if present, a screenshot from persistent storage. ResetList stops the entries' loading and any
 * running build coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Talnovo.Data;
using UnityEngine;
using Talnovo.Web;

namespace Talnovo.Creator.UI
{
    using GameData = Talnovo.Data.GameData;
    public class Drafts : MonoBehaviour
    {
        [SerializeField]
        private DraftsLoader draftsLoader;

        [SerializeField]
        private RemoteTextureLoader remoteTextureLoader;

        [SerializeField]
        private GameDetails gameTemplate;

        private void OnEnable()
        {
            // If this object is disabled when the results arrive, the results are dropped.
            draftsLoader.LoadedDrafts += DraftsLoader_LoadedDrafts;
        }

        private void OnDisable()
        {
            draftsLoader.LoadedDrafts -= DraftsLoader_LoadedDrafts;
        }

        public void LoadDraftsIntoList()
        {
            ClearList();
            draftsLoader.LoadDrafts();
        }

        private void DraftsLoader_LoadedDrafts(object sender, DraftsEventArgs e)
        {
            // A null or empty result leaves the list empty, because it was already cleared.
            if (e.SavedDrafts == null || e.SavedDrafts.Count <= 0)
            {
                return;
            }

            StartCoroutine(InstantiateDraftsRoutine(e.SavedDrafts));
        }

        /// <summary>
        /// Yields after each entry, so a long list is built over several frames instead of stalling
        /// one frame.
        /// </summary>
        private IEnumerator InstantiateDraftsRoutine(List<SaveGame> savedDrafts)
        {
            foreach (SaveGame saveGame in savedDrafts)
            {
                // Null saves are skipped without creating an entry.
                if (saveGame == null)
                { continue; }

                // Clones sit beside the template under the same parent.
                GameDetails clonedTemplate = Instantiate(gameTemplate.gameObject, gameTemplate.transform.parent).GetComponent<GameDetails>();

                // The entry's scene data is the whole SaveGame as JSON.
                GameData gameData = new GameData
                {
                    scene_data = JsonUtility.ToJson(saveGame),
                    date = saveGame.fileInfo.CreationTime.ToString(),
                };

                clonedTemplate.gameObject.SetActive(true);
                clonedTemplate.LoadGameData(gameData);
                clonedTemplate.SetSaveGame(saveGame);

                // The screenshot file is named by the save's screenshot field with a .jpg
                // extension, inside the TalnovoSavegames folder.
                string path = Application.persistentDataPath + "/TalnovoSavegames/" + saveGame.screenshot + ".jpg";
                if (File.Exists(path))
                {
                    // LoadImage replaces the placeholder size with the image's real dimensions.
                    clonedTemplate.image.texture = new Texture2D(1024, 1024);
                    (clonedTemplate.image.texture as Texture2D)?.LoadImage(File.ReadAllBytes(path));
                }

                yield return null;
            }

            // Keeps the template entry at the top after the clones are added.
            gameTemplate?.transform.parent.GetComponentInChildren<TemplateDetails>()?.transform.SetAsFirstSibling();
        }

        private void ClearList()
        {
            // Only components on active objects are found, and of those only ones active in
            // themselves are destroyed.
            var gameDetails = gameTemplate.transform.parent.GetComponentsInChildren<GameDetails>();

            for (int i = 0; i < gameDetails.Length; i++)
            {
                GameObject child = gameDetails[i].gameObject;
                if (child.activeSelf)
                {
                    Destroy(child);
                }
            }
        }

        public void ResetList()
        {
            GameDetails[] gameDetails = gameTemplate.transform.parent.GetComponentsInChildren<GameDetails>();

            foreach (GameDetails gameDetail in gameDetails)
            {
                gameDetail.StopLoading();
            }

            gameTemplate.transform.parent.GetComponentInChildren<TemplateDetails>()?.Reset();
            
            // Also halts any half-finished build, so no more entries appear after a reset.
            StopAllCoroutines();
        }
    }
}
