/*
 * Keeps a line on the ground plane beside an asset. Initialization stores the game, asset, offset,
 * angle and mode and tints the child renderer. Each LateUpdate then follows the asset and shows
 * the line only in the editor GUI state.
 */
using UnityEngine;

public class PowerTargetLine : MonoBehaviour {

    private Game game;
    private X_Asset asset;
    private Renderer _renderer;

    private Vector3 offset;
    private float angle;
    private int localGlobal; // 0 = local; 1 = global

    public PowerTargetLine() {}

    public void Initialization(Game game, X_Asset asset, Vector3 offset, float angle, int localGlobal) {
        this.game = game;
        this.asset = asset;
        this.offset = offset;
        this.angle = angle;
        this.localGlobal = localGlobal;


        _renderer = GetComponentInChildren<Renderer>();
        _renderer.material.SetColor("_TintColor", asset.mainColor);
    }


    // Update is called once per frame
    void LateUpdate () {

        Vector3 position = asset.transform.position;
        Quaternion quat = asset.transform.rotation;

        // Mode 1 turns offset by this line's own rotation, as set on the previous frame, and adds
        // angle degrees of yaw to the asset's rotation. Any other value adds offset unrotated,
        // fixes the yaw at 180 and ignores angle.
        if (localGlobal == 1) {
            position += transform.TransformDirection(offset);
            quat *= Quaternion.Euler(0, angle, 0);
        }
        else {
            position += offset;
            quat = Quaternion.Euler(new Vector3(0, 180f, 0));
        }
        transform.position = new Vector3(position.x, 0f, position.z);
        transform.rotation = quat;

        _renderer.enabled = (game.gui.guiState == GuiState.editor);
    }
}
