using UnityEngine;

namespace Talnovo.UI
{
    /// <summary>
    /// Ring drawn under a faction asset. Initialize must run before Update, which reads the asset
    /// every frame.
    /// </summary>
    public class FractionCircle : MonoBehaviour
    {
        [SerializeField]
        float rotateSpeed = 20f;

        [SerializeField]
        Transform outer;

        [SerializeField]
        Renderer outerRenderer;

        [SerializeField]
        Renderer innerRenderer;

        X_FractionAsset _factionAsset;

        Vector3 startScale;

        void Update()
        {
            // Follow the faction asset.
            transform.position = _factionAsset.transform.position + Vector3.up * .05f;

            // Spin the outer ring for a fun design :)
            outer.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }

        public void Initialize(X_FractionAsset factionAsset)
        {
            _factionAsset = factionAsset;
            // The base scale is captured once, so CalculateSize scales from it instead of
            // compounding.
            startScale = transform.localScale;

            // Turn off until the state is updated
            gameObject.SetActive(false);
        }
        
        public void UpdateState()
        {
            // Don't show if we are not using GUI, or if the asset is already equipped.
            transform.gameObject.SetActive(Game.game.gui.guiState != GuiState.empty && !_factionAsset.isEquipped);

            // Show the outer ring only for playable assets
            outerRenderer.enabled = _factionAsset.isPlayable;

            CalculateSize();
            SetColor();
        }

        void CalculateSize()
        {
            var vehicleAsset = _factionAsset as X_VehicleAsset;

            // Vehicles will be scaled larger since they have long wheelbase
            transform.localScale = vehicleAsset ? startScale * 3f : startScale;

            // Move the fraction circle slightly off the ground
            transform.position = _factionAsset.transform.position + Vector3.up * .05f;

            // We slightly scale down the circle when unavailable (on another player)
            transform.localScale *= _factionAsset.isPlayable ? 1f : .7f;
        }

        public void SetColor()
        {
            // Use the material of the faction's team color
            innerRenderer.material = Game.game.gui.GetContextMenu()?.GetMenuTeam()?.GetTeamColor((int)_factionAsset.Fraction).material;
        }

        public void OnRemove()
        {
            // Unity's bool check on gameObject is false once it is destroyed, so repeated calls
            // return here.
            if (!gameObject)
            {
                return;
            }

            Destroy(gameObject);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
