/*
 * Restores a saved game. It sets the current pack and scene id from the save, then starts the
 * scene controller's restore coroutine on Game.
 */
using System.Collections;

public class SavegameSceneLoader : SceneLoader
{
    private IEnumerator restoreSceneRoutine;

    public SavegameSceneLoader()
    {
    }

    public void LoadSavegame(SaveGame saveGame)
    {
        game.GetPackSceneLoader().currentLoadedPack = saveGame.basePack;
        game.SetCurrentSceneId(saveGame.id);
        restoreSceneRoutine = game.sceneController.RestoreSceneRoutine(saveGame, true, true);
        game.StartCoroutine(restoreSceneRoutine);
    }
}
