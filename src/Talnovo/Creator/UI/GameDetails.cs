/*
 * Fills a game card from a GameData record, loading its thumbnail and a live player count. The
 * count refreshes whenever matchmaking fetches rooms while the card is enabled. The same component
 * can hold a draft SaveGame: OpenDraft blocks scene loading and draft deletion, starts offline
 * mode and loads the draft one frame later. StopLoading or the scene-restore event lifts both
 * blocks. GameDetailsOverlay reads the stored record back through GetGameData and calls
 * LoadGameData again after a like.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using Talnovo.Conditions;
using Talnovo.Data;
using Talnovo.Multiplayer;
using Talnovo.SceneManagement;
using Talnovo.Web;

namespace Talnovo.Creator.UI
{
    using GameData = Talnovo.Data.GameData;
    public class GameDetails : MonoBehaviour
    {
        public RawImage image;
        /// <summary>
        /// Set by SetSaveGame. OpenDraft and DeleteDraft read it without a null check.
        /// </summary>
        private SaveGame saveGame;
        private GameData gameData;

        [SerializeField]
        private RemoteTextureLoader remoteTextureLoader;
        
        [Header("Game")]
        [SerializeField]
        private Text title;

        [SerializeField]
        private Text plays;

        [SerializeField]
        private Text likes;

        [SerializeField]
        private Text date;

        [SerializeField]
        private Text currentPlayersNumber;

        [SerializeField]
        private Image currentPlayersImage;

        [SerializeField]
        private RawImage thumbnail;

        [SerializeField]
        private GameObject loadingIndicator;

        private void OnEnable()
        {
            // Subscribed only while the card is enabled. UpdateCCUText also checks
            // activeInHierarchy for calls made directly.
            PhotonMatchmaking.OnFetchedRooms += UpdateCCUText;
        }

        private void OnDisable()
        {
            PhotonMatchmaking.OnFetchedRooms -= UpdateCCUText;
        }

        public void LoadGameData( GameData data )
        {
            // Falls back to the global loader when none is assigned in the inspector, so cards
            // created at runtime can still load images.
            if ( remoteTextureLoader == null && Game.game != null)
            {
                remoteTextureLoader = Game.game.remoteTextureLoader;
            }

            gameData = data;

            if ( title != null)
            {
                title.text = this.gameData.title_truncated;
            }
            
            if ( plays != null)
            {
                plays.text = this.gameData.plays.ToString();
            }
            
            if ( likes != null)
            {
                likes.text = this.gameData.likes.ToString();
            }
            
            if ( date != null)
            {
                date.text = this.gameData.date;
            }

            if( thumbnail != null)
            {
                // The null-conditional chain passes a null URL when the record has no image sizes.
                remoteTextureLoader.LoadRemoteTexture( thumbnail, gameData?.image_attachment_sizes?.medium);
            }

            if ( currentPlayersImage != null)
            {
                // Only cards with a player-count image ever show the count.
                UpdateCCUText();
            }
        }
        
        private void UpdateCCUText()
        {
            if (!gameObject.activeInHierarchy || !currentPlayersImage || gameData == null)
            {
                return;
            }
            
            // A count above zero means a room exists. For example, CCU 3 shows both the icon and
            // "3", while CCU 0 hides both.
            int CCU = PhotonMatchmaking.GetPlayerCountInGame(gameData.ID);
            
            bool isMultiplayerGameWithExistingRoom = CCU > 0;
            
            currentPlayersImage.gameObject.SetActive(isMultiplayerGameWithExistingRoom);
            currentPlayersNumber.gameObject.SetActive(isMultiplayerGameWithExistingRoom);

            if (isMultiplayerGameWithExistingRoom)
            {
                currentPlayersNumber.text = CCU.ToString();
            }
        }

        public void SetSaveGame( SaveGame savegame )
        {
            saveGame = savegame;
        }

        public void OpenDraft()
        {
            if(!ConditionHandler.LoadingScene.IsAllowed())
            {
                return;
            }

            // Both conditions are keyed on this instance ID and are released in
            // SceneController_RestoredScene, or by StopLoading when the load is cancelled. Until
            // then, no other scene load or draft delete can start.
            ConditionHandler.LoadingScene.Block( gameObject.GetInstanceID() );
            ConditionHandler.DeleteDraft.Block( gameObject.GetInstanceID() );

            PhotonConnect.StartOfflineMode();

            // Save game might have changed since user checked birds eye view
            SaveGame currentSaveGame = Game.game.saveGameController.GetSaveGame(saveGame.id);
            SetSaveGame(currentSaveGame);
            
            // Subscribed before the load starts, so the restore event cannot be missed.
            Game.game.sceneController.RestoredScene += SceneController_RestoredScene;

            // The coroutine waits one frame before LoadSavegame runs, so the indicator below is
            // switched on before the load begins.
            StartCoroutine(LoadSavegameCoroutine(saveGame));
            
            if (loadingIndicator)
            {
                loadingIndicator.SetActive(true);
            }
        }

        public void StopLoading()
        {
            if (loadingIndicator)
            {
                loadingIndicator.SetActive(false);
            }
            
            // Stopping coroutines drops the one-frame wait, so a draft not yet handed to
            // LoadSavegame never starts loading.
            StopAllCoroutines();
            // A cancelled load never restores its scene, so what the restore would release is
            // released here.
            SceneController_RestoredScene(this, null);
        }

        public void DeleteDraft()
        {
            // Refused while a draft is being opened, because OpenDraft blocks this condition.
            if(!ConditionHandler.DeleteDraft.IsAllowed())
            {
                return;
            }

            // Only the file on disk is removed. The card itself is left in place.
            File.Delete( saveGame.fileInfo.FullName );
        }

        private void SceneController_RestoredScene(object sender, SceneRestoreEventArgs e)
        {
            // Unsubscribing makes the event call this handler once per OpenDraft. StopLoading
            // calls it directly with null event args, which this method never reads.
            Game.game.sceneController.RestoredScene -= SceneController_RestoredScene;
            if (loadingIndicator)
            {
                loadingIndicator.SetActive(false);
            }
            ConditionHandler.LoadingScene.Allow(gameObject.GetInstanceID());
            ConditionHandler.DeleteDraft.Allow(gameObject.GetInstanceID());
        }

        private IEnumerator LoadSavegameCoroutine(SaveGame saveGame)
        {
            yield return null;
            Talnovo.SceneManagement.SceneLoader.LoadSavegame(saveGame);
        }

        public GameData GetGameData()
        {
            return gameData;
        }
    }
}
