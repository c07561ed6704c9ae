/*
 * Scene button that carries a SaveGame and initializes its aspect ratio controller when one is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartSceneButton : SceneButton
{
    protected SaveGame saveGame;

    public AspectRatioController aspectRatioController;

    public override void Initialization ( Game game )
    {
        base.Initialization( game );

        if ( aspectRatioController != null )
        {
            aspectRatioController.Initialization( game );
        }
    }

    /// <summary>
    /// Savegames sorts buttons through GetSaveGame, so this must run before a button is sorted.
    /// </summary>
    public void AssignSaveGame( SaveGame saveGame )
    {
        this.saveGame = saveGame;
    }

    public SaveGame GetSaveGame()
    {
        return this.saveGame;
    }
}
