/*
 * Loads saved games through the global save controller and passes the list to LoadedDrafts
 * subscribers in a DraftsEventArgs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Talnovo.Creator.UI
{
    public class DraftsEventArgs : EventArgs
    {
        public DraftsEventArgs(List<SaveGame> savedDrafts)
        {
            SavedDrafts = savedDrafts;
        }

        public List<SaveGame> SavedDrafts { get; }
    }

    public class DraftsLoader : MonoBehaviour
    {
        public event EventHandler<DraftsEventArgs> LoadedDrafts;

        public void LoadDrafts()
        {
            // The coroutine runs on the global Game object, so it keeps running even if this
            // component is disabled.
            Game.game.StartCoroutine(Game.game.saveGameController.GetSaveGames(LoadDraftsCallback));
        }

        private void LoadDraftsCallback(List<SaveGame> savegames)
        {
            // With no subscribers, the result is dropped.
            if (LoadedDrafts == null)
                return;

            LoadedDrafts.Invoke(this, new DraftsEventArgs(savegames));
        }
    }
}
