/*
 * Controls the scene's environment. Stylize applies a style's lighting, fog, sky, gravity, ground
 * look, camera colors and clip distances, and background sound, and Destylize resets part of that.
 * Stylize always calls Destylize first, then sets the abyss flag that OnSubStateChange uses to
 * drop the ground collider during play. Update fades the effects light that FlashEffect places.
 * Initialization must supply the Game before the state handlers or Stylize run.
 */
using UnityEngine;
using UnityEngine.UI;
using Talnovo.DialogueSystem;

public class Scene : MonoBehaviour
{
    private Game game;

    public GameObject background;

    public GameObject ground;

    public Light _light;
    public Color defaultColor = Color.white;

    public Effects effects;

    public GameObject assetStuff;

    public Light effectsLight;

    public float effectsLightTargetIntensity = 0;

    public GrassBatches grassBatches;

    public Renderer[] borderRenderers;

    public Material groundNormal;

    /// <summary>
    /// Set from the style; when true, the ground collider is turned off in the play sub-states.
    /// </summary>
    bool abyss;

    public float gravityMultiplier = 1;

    /// <summary>
    /// Shared far clip distance for the cameras; fog ends one unit before it, at 79.
    /// </summary>
    const float CAMERA_FAR_CLIP_PLANE = 80;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Each frame the light takes the current target, then the target falls by 30 per second; a
    /// flash of intensity 3 reaches 0 after about 0.1 seconds.
    /// </summary>
    void Update()
    {
        effectsLight.intensity = effectsLightTargetIntensity;

        effectsLightTargetIntensity -= Time.deltaTime * 30;
        Mathf.Clamp(effectsLightTargetIntensity, 0, 4);
    }

    public void OnStateChange()
    {
        ToggleRenderers(game.gui.guiState == GuiState.editor);
    }

    public void OnSubStateChange()
    {
        // Outside the two play sub-states the collider is always re-enabled, so leaving play
        // restores solid ground even in an abyss style.
        if (game.gui.guiSubState == GuiSubState.editorPlay || game.gui.guiSubState == GuiSubState.playPlay)
        {
            if (abyss)
                ground.GetComponent<Collider>().enabled = false;
        }
        else
        {
            ground.GetComponent<Collider>().enabled = true;
        }
    }

    public void ToggleRenderers(bool onOff = true)
    {
        foreach (var renderer in borderRenderers)
        {
            renderer.enabled = onOff;
        }
    }

    public void Stylize(X_Style style)
    {
        // Order matters: Destylize first resets camera and fog colors and clears grass, then the
        // new style overwrites them.
        Destylize();

        grassBatches.PlaceGrassBatches(style.grassBatchesTextures);

        // Sets the style color's alpha before it is used for the editor gradient, giving the
        // gradient half opacity.
        style.mainColor.a = 0.5f;
        game.gui.GetGuiEditor().editorButtons.gradient.color = style.mainColor;
        _light.color = style.lightColor;

        RenderSettings.fog = style.fogOn;
        RenderSettings.fogDensity = style.fogDensity;
        if (style.fogOn)
        {
            RenderSettings.fogColor = style.fogColor;
            RenderSettings.fogMode = FogMode.Linear;
            // Linear fog does not use the density set above; here it spans from 20 units to 79.
            RenderSettings.fogStartDistance = Mathf.Clamp(20, 0, Mathf.Infinity);
            RenderSettings.fogEndDistance = CAMERA_FAR_CLIP_PLANE - 1;
        }

        if (style.skyboxMaterial)
        {
            RenderSettings.skybox = style.skyboxMaterial;
        }

        gravityMultiplier = style.gravityMultiplier;
        // Example: a multiplier of 0.5 gives about -4.9 on the y axis; this changes global physics
        // gravity.
        Physics.gravity = Vector3.up * -9.81f * gravityMultiplier;

        game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().backgroundColor = style.fogColor;
        game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().farClipPlane = CAMERA_FAR_CLIP_PLANE;
        game.controls.cameras.playerCameraFirstperson.GetComponent<Camera>().farClipPlane = CAMERA_FAR_CLIP_PLANE;

        game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().backgroundColor = style.fogColor;
        game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().farClipPlane = CAMERA_FAR_CLIP_PLANE;

        game.controls.cameras.playerCameraCar.GetComponentInChildren<Camera>().backgroundColor = style.fogColor;
        game.controls.cameras.playerCameraCar.GetComponentInChildren<Camera>().farClipPlane = CAMERA_FAR_CLIP_PLANE;

        foreach (var groundRenderers in ground.GetComponentsInChildren<MeshRenderer>())
        {
            // An invisible-ground style only hides the renderers; the collider is handled by
            // OnSubStateChange.
            if (style.invisibleGround)
            {
                groundRenderers.enabled = false;
            }
            else
            {
                if (style.specialGroundMaterial != null)
                {
                    groundRenderers.material = style.specialGroundMaterial;
                }

                groundRenderers.enabled = true;
                groundRenderers.material.SetTexture("_MainTex", style.groundTexture);
                groundRenderers.material.SetTextureScale("_MainTex",
                    new Vector2(style.groundTextureTiling, style.groundTextureTiling));
            }
        }

        abyss = style.abyss;

        // Ambient colors are applied only when exactly three are given, in sky, equator, ground
        // order; otherwise the previous ambient colors remain.
        if (style.ambientColors.Length == 3)
        {
            RenderSettings.ambientSkyColor = style.ambientColors[0];
            RenderSettings.ambientEquatorColor = style.ambientColors[1];
            RenderSettings.ambientGroundColor = style.ambientColors[2];
        }

        _light.intensity = style.lightIntensity;
        _light.transform.eulerAngles = style.lightDirection;

        SoundManager.Instance.SetBackgroundSound(style.backgroundSound);
    }

    public void Destylize()
    {
        game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().backgroundColor = defaultColor;
        game.controls.cameras.playerCameraBirdview.GetComponent<Camera>().backgroundColor = defaultColor;
        game.controls.cameras.playerCameraFirstperson.GetComponent<Camera>().backgroundColor = defaultColor;
        RenderSettings.fogColor = defaultColor;
        RenderSettings.fogDensity = 0.02f;

        grassBatches.Clear();
    }

    public void RemoveStuff()
    {
        // GetComponentsInChildren includes assetStuff itself, so it is skipped and only its
        // descendants are destroyed.
        Transform[] allChildren = assetStuff.GetComponentsInChildren<Transform>();

        foreach (Transform child in allChildren)
        {
            if (child != assetStuff.transform)
                Destroy(child.gameObject);
        }
    }

    public void FlashEffect(Vector3 position, Vector3 target, Color color, float intensity)
    {
        effectsLight.transform.position = position;
        // The light looks at a point whose x and z are position minus target, at the light's own
        // height. Its pitch is then set to 10 degrees, keeping yaw and roll.
        effectsLight.transform.LookAt(new Vector3(position.x - target.x, position.y, position.z - target.z));
        effectsLight.transform.eulerAngles = new Vector3(10, effectsLight.transform.eulerAngles.y,
            effectsLight.transform.eulerAngles.z);
        effectsLight.color = color;
        effectsLightTargetIntensity = intensity;
    }
}
