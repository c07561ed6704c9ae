using System.Collections;

namespace Talnovo.SceneManagement
{
    /// <summary>
    /// Starts the restore of a saved scene through SceneController.RestoreSceneRoutine: a published
    /// game to play or a draft to edit. Only one load runs at a time; starting another cancels the
    /// first.
    /// </summary>
    public static class SceneLoader
    {
        private static IEnumerator restoreSceneRoutine;

        /// <summary>
        /// Plays a published game; the restore ends in play mode.
        /// </summary>
        public static void LoadGame(SaveGame saveGame)
        {
            Load(saveGame, false);
        }

        /// <summary>
        /// Opens a draft in the editor. Its id becomes the current scene id, so saving writes back to
        /// the same draft.
        /// </summary>
        public static void LoadSavegame(SaveGame saveGame)
        {
            Game.game.SetCurrentSceneId(saveGame.id);
            Load(saveGame, true);
        }

        /// <summary>
        /// Stops the restore this loader started and its bundle loads. Asset setup that the restore
        /// has already handed to the SceneController is stopped by SceneController.CancelLoading.
        /// </summary>
        public static void CancelLoading()
        {
            if (restoreSceneRoutine == null) return;

            Game.game.StopCoroutine(restoreSceneRoutine);
            Game.game.sceneController.StopLoadRequiredBundles();
            Game.game.sceneController.RestoredScene -= SceneController_RestoredScene;
            restoreSceneRoutine = null;
        }

        private static void Load(SaveGame saveGame, bool isLoadingSaveGame)
        {
            CancelLoading();

            // Once the scene is restored there is nothing left to cancel.
            Game.game.sceneController.RestoredScene += SceneController_RestoredScene;
            restoreSceneRoutine = Game.game.sceneController.RestoreSceneRoutine(saveGame, true, isLoadingSaveGame);
            Game.game.StartCoroutine(restoreSceneRoutine);
        }

        private static void SceneController_RestoredScene(object sender, SceneRestoreEventArgs e)
        {
            Game.game.sceneController.RestoredScene -= SceneController_RestoredScene;
            restoreSceneRoutine = null;
        }
    }
}
