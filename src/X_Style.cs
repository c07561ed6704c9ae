/*
 * Bundle of look, sound and physics settings for a scene style. The InitializationChild hook calls
 * Stylize, which hands the style to game.scene.Stylize and spawns the optional weather and
 * decoration prefabs as children at the style's position. isStylized makes Stylize a one-time step
 * until Destylize destroys the spawned objects and clears the flag.
 */
using UnityEngine;

public class X_Style : X_Item {

    /* prefabs */
    public GameObject weatherEffectPrefab;
    public GameObject decorationPrefab;          //Childable

    
    //Audio
    public AudioClip backgroundSound;
    public AudioClip victorySound;
    public AudioClip failureSound;
    public AudioClip smallPoinzSound;
    public AudioClip bigPoinzSound;

    //If checked don't show collection item at all
    public bool hideCollection;
    
    //Colors
    public Color mainColor;
    public Color lightColor;

    //Misc
    public bool fogOn = true;
    public System.Collections.Generic.List<StartingAssetsListItem> startingAssets = new System.Collections.Generic.List<StartingAssetsListItem>();

    private int cameraFarClipPlane = 200;

    private bool isStylized;

    private GameObject weatherEffect;
    private GameObject decoration;
    
    public float lightIntensity;
    public Vector3 lightDirection;
    public Color[] ambientColors;
    public Color fogColor;
    public float fogStartDistance;
    public Color firstPersonBackgroundColor;

    public Texture groundTexture;
    public Texture[] grassBatchesTextures;
    public Material specialGroundMaterial;

    public Material skyboxMaterial;

    public bool invisibleGround;
    public bool abyss;

    public ParticleSystem groundImpctParticleSystem;

    public float fogHeight = 10f;
    public float fogHeightDensity = 0.01f;
    public float fogDensity = 0.02f;

    public float groundTextureTiling = 105f;

    public float gravityMultiplier = 1f;

    public X_Style() {}

    protected override void InitializationChild() {
        Stylize();
    }

    protected override void UpdateChild() {

    }
    protected virtual void Stylize() {

        // This guard stops a repeat call from spawning a second weather effect and decoration.
        if (isStylized) { return; }

        game.scene.Stylize(this);

        /* Add weather effects */
        SetupWeather();

        /* Add decoration */
        SetupDecoration();

        /* Stylized */
        isStylized = true;

    }

    public void Destylize() {

        // Destroys only what SetupWeather and SetupDecoration created; the settings fields stay as
        // they are.
        Destroy(decoration);
        Destroy(weatherEffect);

        isStylized = false;
    }

    private void SetupWeather() {

        //Missing weather allowed
        if (weatherEffectPrefab == null) { return; }

        weatherEffect = Instantiate(weatherEffectPrefab, transform.position, Quaternion.identity);
        // Parenting after Instantiate keeps the world position, so the effect stays at the style's
        // position and then moves with it.
        weatherEffect.transform.parent = transform;

    }

    private void SetupDecoration() {

        //Missing decoration allowed
        if (decorationPrefab == null) { return; }

        decoration = Instantiate(decorationPrefab, transform.position, Quaternion.identity);
        decoration.transform.parent = transform;

    }

    /// <summary>
    /// Empty override without a base call, so recycling a style leaves it stylized.
    /// </summary>
    public override void Recycle() {

    }

}
