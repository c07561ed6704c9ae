/*
 * Start-screen button for one pack. A click that no drag blocks fades the screen in. Inside the
 * fade callback it records the pack's slug as base pack, sets the scene handler to load a pack
 * with the pack serialized to JSON, and runs the scene handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartPackSceneButton : StartSceneButton
{
    [HideInInspector]
    public Pack pack;

    [HideInInspector]
    public SaveGame defaultSaveGame;

    public override void Initialization( Game game )
    {
        base.Initialization( game );

        aspectRatioController.Initialization( game );
    }

    public override void OnClick()
    {
        // Checked before the fade, so no fade starts when a drag is blocking the click.
        if ( !isAbleToClick )
        {
            return;
        }

        base.OnClick(); 

        // The scene handler work runs inside the callback that FadeIn receives.
        game.gui.fader.FadeIn( delegate() 
        {
            PersistentSceneData.persistentSceneData.SetBasePack( pack.slug );
            SceneHandler.sceneHandler.SetTask( SceneHandler.Task.LoadPack );
            SceneHandler.sceneHandler.SetPackString( JsonUtility.ToJson( pack ) );

            SceneHandler.sceneHandler.CallSceneHandler();
        } );
    }

    #region ScrollRectFunctions

    /// <summary>
    /// These overrides only pass the events on to ScrollListItem.
    /// </summary>
    public override void OnDrag( PointerEventData pointerEventData )
    {
        base.OnDrag( pointerEventData );
    }

    public override void OnEndDrag( PointerEventData pointerEventData )
    {
        base.OnEndDrag( pointerEventData );
    }

    #endregion
}
