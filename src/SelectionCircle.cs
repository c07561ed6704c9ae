/*
 * Ground marker drawn under an X_Asset. Initialization tints the selection circle at half opacity
 * and hides it. It tints the fraction circle with the character's fraction color, or destroys it
 * for non-character assets. LateUpdate does nothing until an asset is set; then, while either
 * circle is visible, it pins the marker under the body center.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionCircle : MonoBehaviour
{
    private Game game;

    private X_Asset asset;
    private Renderer renderer;
    private Transform assetCenter;

    public GameObject fractionCircle;
    private Renderer fractionCircleRenderer;

    public SelectionCircle()
    {
    }

    public void Initialization(Game game, X_Asset asset)
    {
        this.game = game;
        this.asset = asset;
        this.assetCenter = asset.transform;

        SetColor(asset.mainColor);

        SetSelectionCircleEnabled(false);
        SetFractionCircle();
    }

    public void SetColor(Color color)
    {
        Color newColor = new Color(color.r, color.g, color.b, 0.5f);

        // Caches the renderer used by SetSelectionCircleEnabled and LateUpdate, so SetColor has to
        // run before them.
        renderer = (Renderer)GetComponentInChildren(typeof(Renderer));
        renderer.material.SetColor("_TintColor", newColor);
    }

    private void SetFractionCircle()
    {
        fractionCircleRenderer = (Renderer)fractionCircle.GetComponentInChildren(typeof(Renderer));

        if (asset.characterAsset)
        {
            fractionCircleRenderer.material.SetColor("_TintColor", asset.characterAsset.GetFractionColor(1));
        }
        else
        {
            // Once the circle is destroyed, the fractionCircleRenderer checks in LateUpdate and
            // SetFractionCircleEnabled evaluate false through Unity's null overload.
            Destroy(fractionCircle);
        }
    }

    private void LateUpdate()
    {
        if (asset == null)
        {
            return;
        }

        if (renderer.enabled || (fractionCircleRenderer && fractionCircleRenderer.enabled))
        {
            PositioningSelectionCircle();
        }
    }

    public void SetSelectionCircleEnabled(bool enabled)
    {
        renderer.enabled = enabled;
    }

    public void SetFractionCircleEnabled(bool enabled)
    {
        if (!fractionCircleRenderer)
        {
            return;
        }

        fractionCircleRenderer.enabled = enabled;
    }

    private void PositioningSelectionCircle()
    {
        // Height is fixed at 0.05 in world space whatever the asset's height, and the identity
        // rotation keeps the circle flat.
        transform.position = new Vector3(asset.anatomy.bodyCenter.transform.position.x, 0.05f, asset.anatomy.bodyCenter.transform.position.z);
        transform.rotation = Quaternion.identity;
    }

    public void OnRemove()
    {
        SetFractionCircleEnabled(false);
        SetSelectionCircleEnabled(false);

        Destroy(this.gameObject);
    }
}
