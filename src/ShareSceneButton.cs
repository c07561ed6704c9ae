/*
 * A button that shares the scene as a single- or multiplayer game, chosen by a serialized flag. It
 * plays a shutter sound, hands the work to the ShareController and then resets the Photon scene.
 * Initialization takes the controller from the creator UI and re-checks interactability each time
 * the GUI switches to editor play.
 */
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Multiplayer;
using Talnovo.UI;

public class ShareSceneButton : TalnovoButton {

	[SerializeField]private bool isMultiplayer;
	[SerializeField]private AudioSource cameraShutter;
	[SerializeField]private Panel hint;
    [SerializeField]private ShareController shareController;

    public ShareSceneButton() : base()
    {
    }

    public override void Initialization(Game game) {
        base.Initialization(game);
        shareController = game.GetCreatorUI().shareController;

        // SetInteractable reads shareController, so the controller is assigned before the listener
        // is added.
        game.gui.onSwitchToEditorPlay.AddListener(SetInteractable);
    }
	
    public override void OnClick()
	{
        // Clicks that arrive while the button is disabled are ignored.
        if (!button.interactable) return;
        cameraShutter.Play();
        
        if (isMultiplayer)
        {
            shareController.ShareMultiplayerGame();
        }
        else
        {
            shareController.ShareSingleplayerGame();
        }

        // The reset runs after either share call.
        PhotonSceneController.ResetScene();
    }

    public void SetInteractable()
   {
        if (isMultiplayer)
        {
            button.interactable = shareController.IsShareMultiplayerAllowed();
        }
        else
        {
            button.interactable = shareController.IsShareSingleplayerAllowed();
        }
    }
}
