/*
 * A note floating above a selected asset that shows its skin colour and cycles to the next skin
 * when pressed. Initialization links note and asset in both directions and starts the note
 * collapsed. Each LateUpdate decides visibility from the GUI state and the asset's flags, then
 * eases the visual's scale toward the target. The note destroys itself once its asset is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinNote : MonoBehaviour
{
    public GameObject visual;

    private Game game;
    private X_Asset asset;

    public Image button;
    public Image colorCircle;

    private X_CharacterAsset playerCharacterAsset;
    private PlayerAction playerAction;

    private Vector3 targetScale;
    private Vector3 startScale;

    // Use this for initialization
    public void Initialization(Game game, X_Asset asset)
    {
        this.game = game;
        this.asset = asset;
        asset.skinNote = this;

        startScale = visual.transform.localScale;
        // Starts hidden; the note only grows after Displaying chooses SetVisible.
        targetScale = Vector2.zero;
        visual.transform.localScale = Vector3.zero;
        colorCircle.color = asset.mainColor;
    }

    // Update is called once per frame (hopefully after nearly everything else)
    void LateUpdate()
    {
        // A destroyed Unity asset compares equal to null, so the note is removed together with its
        // asset.
        if (asset == null)
        {
            Destroy(gameObject);
            return;
        }

        Displaying();
        Scale();
    }

    public void NotifyDisplayChange()
    {
        SetVisible();
    }

    private void Displaying()
    {
        // Visible only in the active editor, for a selected asset that is not smalled down.
        if (game.gui.guiSubState != GuiSubState.editorActive)
        {
            SetHide();
        }
        else if (asset.isSmalledDown)
        {
            SetHide();
        }
        else if (asset.isSelected)
        {
            SetVisible();
        }
        else
        {
            SetHide();

        }

    }

    private void SetVisible()
    {
        targetScale = startScale;
        Transform scaler = game.gui.guiEditor.editorButtons.touchGizmos.scaler.transform;
        // Sits a twentieth of the screen height above the scale gizmo, e.g. 54 pixels on a
        // 1080-pixel-high screen.
        Vector3 skinNotePosition = new Vector3(scaler.position.x, scaler.position.y + (Screen.height / 20f), 0);
        // Position is only updated while a camera is active.
        if (game.controls.cameras.activeCamera)
        {
            transform.position = skinNotePosition;
        }
        
    }

    private void SetHide()
    {
        targetScale = Vector3.zero;
        // Hiding snaps to zero at once, while showing grows over frames through Scale.
        visual.transform.localScale = Vector3.zero;
    }

    private void Scale()
    {
        // At 60 fps, 25 * deltaTime covers about 0.42 of the remaining distance each frame.
        visual.transform.localScale = Vector3.Lerp(visual.transform.localScale, targetScale, 25f * Time.deltaTime);
    }

    public void OnPressed()
    {
        if (game.gui.guiSubState == GuiSubState.editorActive)
        {
            // Presses outside the active editor do nothing.
            asset.ChooseNextSkin();   
        }
    }

    public void RefreshColor()
    {
        colorCircle.color = asset.GetCurrentSkin().color;
    }
}
