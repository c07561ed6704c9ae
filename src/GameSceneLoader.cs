/*
 * Starts a saved game: it gives the post id to the victory screen, switches the GUI to the
 * play-pause sub-state and runs the scene controller's restore coroutine for the save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSceneLoader : SceneLoader
{
    /// <summary>
    /// Holds the latest restore coroutine; each LoadGame call overwrites it.
    /// </summary>
    IEnumerator restoreSceneRoutine;

    public void LoadGame(int postId, string title, string description, string creator, int creatorId, int plays, string registerPlaySceneUrl, SaveGame saveGame, int highscore = 0)
    {
        game.gui.guiPlay.guiVictory.SetScenePostId(postId);
        game.gui.ChangeSubState(GuiSubState.playPause);
        restoreSceneRoutine = game.sceneController.RestoreSceneRoutine(saveGame);
        // Started on game, so its lifetime follows the Game component rather than this loader.
        game.StartCoroutine(restoreSceneRoutine);
    }
}
