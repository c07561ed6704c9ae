/*
 * Acts as a scene-wide hub that later code reaches through the static Game.game reference. Awake
 * runs in a fixed order: it starts the persistent managers found by object name, picks the server
 * environment, collects the scene systems and the components on this object, and only then calls
 * Initialization(this) on each one. It then clears the asset bundle cache when the stored version
 * differs, and starts the analytics heartbeat and the splash-screen wait. The wait sets
 * isInitialized and turns the tutorial on. The remaining members track the current scene and user,
 * classify the device by its physical screen size, and turn shadows on or off when frame-rate
 * events arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Talnovo.Web;
using Talnovo.UI;
using System;
using UnityEngine.Networking;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using Talnovo.Creator.UI;
using Talnovo.UI.Localization;

// Heavy script
public class Game : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it points at whichever Game ran Awake most recently. OnRestoreSnapshot
    /// goes through this reference, not through this.
    /// </summary>
    public static Game game;
    private const float RATIO_TO_REFERENCE_DPI = 1f; // 1f
    /// <summary>
    /// A single WaitForSeconds is shared by every heartbeat iteration, so the loop does not
    /// allocate a new yield instruction each minute.
    /// </summary>
    private static readonly WaitForSeconds HEARTBEAT_DELAY = new WaitForSeconds(60);


    // Global Enums:
  
    public enum DevelopmentEnvironment
    {
        StagingServer,
        LiveServer
    }
  
    public enum DeviceOrientationState
    {
        Landscape,
        Portrait
    }

    // External Game systems:

    [HideInInspector] public Scene scene;
    [HideInInspector] public Gui gui;
    
    [HideInInspector] public Controls controls;
    [HideInInspector] public X_Assets assets;
    [HideInInspector] public Transform origin;
    [HideInInspector] public EventSystem eventSystem;
    [HideInInspector] public SaveGameController saveGameController;
    [HideInInspector] public SceneController sceneController;
    public TalnovoUserWrapper talnovoUserWrapper;
    public float maxScreenSize = 1024f;
    private float maxResolutionSize;
    private float aspectRatio;

    // Editor systems:

    [HideInInspector] public Canvas canvas;
    private TalnovoTutorial talnovoTutorial;
    public SwitchMouseTouch switchMouseTouch;
    private bool assetBundleSimulationMode;
    private bool isDebugGuiVisible;

    private bool gaHeartbeatIsRunning;
    
    // Audio:
    
    public AudioMixer master;
    
    // Loading
    
    public string loadedTemplate;
    public bool buildTutorialRunning;

    // Api connection:
    
    public DevelopmentEnvironment environment;


    // Update user item collections on return from other context actions (i.e. purchase):
    public delegate void UpdateUserItemCollectionCallback();
    public UpdateUserItemCollectionCallback updateUserItemCollectionCallback;

    public static string checkConnectionUrl = "https://talnovo.example/account/authenticate/";
    public static string apiToken = "YOUR_API_TOKEN";
    /// <summary>
    /// At the end of every Awake this value is written to the AssetBundleVersion PlayerPrefs key,
    /// and the next launch compares against that stored value.
    /// </summary>
    public static int assetBundleVersion = 108; // Change this to trigger caching to clear when needed (QA, Developer):
    private TalnovoCoroutineSyncer talnovoCoroutineSyncer;

    public bool simulatePhone;

    public bool isInitialized = false;

    public Config customConfig;

    private bool lowFrameRateActive;
    public FrameRateController frameRateController;
    public CGoogleAnalytics googleAnalytics;
    private CreatorUI creatorUI;

    [HideInInspector] public Canvas SceneDebugCanvas;

    public PostProcessingProfile postProcessingProfile;

    private List<IEnumerator> coroutines = new List<IEnumerator>();
    private List<UnityWebRequest> webRequests = new List<UnityWebRequest>();

    public DeviceOrientationState orientation;
    public List<Action<DeviceOrientationState>> onOrientationChangeCallbacks = new List<Action<DeviceOrientationState>>();

    // Current Loaded Scene:
    public string currentGameTitle = string.Empty;
    /// <summary>
    /// Starts as "-1", but UnSetCurrentSceneId sets it to null, so readers of GetCurrentSceneId
    /// must handle both values.
    /// </summary>
    private string currentSceneId = "-1";
    [SerializeField] bool showDebugHelpLabel = true;

    public RemoteTextureLoader remoteTextureLoader;
    public RemotePostRequest remotePostRequest;

    public bool pauseMenuOpen = false;
    public int currentGameId = 0;

    /// <summary>
    /// Truncate("abcdef", 3) returns "abc...", so the result can be up to maxChars + 3 characters
    /// long. A null value gives an empty string, and a negative maxChars on a non-empty string
    /// makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public string Truncate(string value, int maxChars)
    {
        if (value == null) return string.Empty;
        return value.Length <= maxChars ? value : value.Substring(0, maxChars) + "...";
    }

    public const string ASSET_BUNDLE_REMOTE_PATH = "https://bundles.talnovo.example/";

    /// <summary>
    /// Every reference is gathered before the first Initialization(this) call, so each subsystem
    /// receives a Game whose fields are already filled in. Components that are missing from this
    /// object or the scene cause a NullReferenceException further down.
    /// </summary>
    void Awake()
    {
        isInitialized = false;

        game = this;

        // Force Post effects off until I make a better way to do this.
        TogglePostEffects(false);

        // Clean up persistent data store from downloading objects: (we only need cache)
        PersistenDataHandler.CleanUpPersistentData();

        // Run the initializers for all the persistent managers:
        GameObject.Find("CurrentUser").GetComponent<CurrentUser>().Initialization();
        GameObject.Find("AssetBundles").GetComponent<AssetBundlesLoader>().Initialization();
        GameObject.Find("LocalizationManager").GetComponent<LocalizationManager>().Initialization();

        // Clear preload assetbundles:
        AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();

        // Default to staging server:
        environment = DevelopmentEnvironment.StagingServer;
        simulatePhone = false;

        // Production environment always uses live server:
        if (!Debug.isDebugBuild)
        {
            // Debug.isDebugBuild is true in the Editor and in development builds, so only release
            // players switch to the live server.
            environment = DevelopmentEnvironment.LiveServer;
        }

        
        // Global System References:
        
        scene = FindObjectOfType<Scene>();
        gui = FindObjectOfType<Gui>();
        // If the scene holds several canvases, this is whichever one Unity finds first.
        canvas = FindObjectOfType<Canvas>();
        talnovoTutorial = FindObjectOfType<TalnovoTutorial>();
        controls = FindObjectOfType<Controls>();
        assets = FindObjectOfType<X_Assets>();
        eventSystem = FindObjectOfType<EventSystem>();

        if (talnovoTutorial)
        {
            // The tutorial stays inactive until WaitForSplashScreen turns it back on after
            // initialization.
            talnovoTutorial.gameObject.SetActive(false);
        }

        // Builders should have this component on them by default:
        saveGameController = GetComponent<SaveGameController>();
        talnovoCoroutineSyncer = GetComponent<TalnovoCoroutineSyncer>();

        // Only set this one in the build scene
        if (SceneManager.GetActiveScene().name == "TalnovoCreator" || SceneManager.GetActiveScene().name == "TalnovoMobile")
        {
            // In any other scene creatorUI stays null, so GetCreatorUI returns null and the
            // Initialization call below is skipped.
            creatorUI = FindObjectOfType<CreatorUI>();
        }


        switchMouseTouch = GetComponent<SwitchMouseTouch>();
        assetBundleSimulationMode = false;
        // Requires a SwitchMouseTouch component on this same GameObject; without one, this line
        // throws.
        switchMouseTouch.useMouse = false;




        // Set the master volume

        AudioListener.volume = 0.5f;


        // SaveGameController and SceneController must also sit on this GameObject, because their
        // Initialization calls dereference the results of GetComponent.
        saveGameController.Initialization(this);

        sceneController = GetComponent<SceneController>();
        sceneController.Initialization(this);


        scene.Initialization(this);
        gui.Initialization(this);
        assets.Initialization(this);
        controls.Initialization(this);

        if (creatorUI)
        {
            creatorUI.Initialization(this);
        }

        // Clear original pools: (sometimes there's extra objects in pools we don't need)
        ParticleSystemPools.ClearPools();

        // Performance Var
        Physics.IgnoreLayerCollision(9, 5);
        Application.targetFrameRate = 60;
       
        // Cache updating logic.
        
        if (PlayerPrefs.HasKey("AssetBundleVersion"))
        {
            Debug.Log("Has assetbundle version key.");
            int assetBundleVersionSaved = PlayerPrefs.GetInt("AssetBundleVersion");
            // For example, a saved value of 107 against the current 108 clears the cache, while a
            // saved 108 keeps it.
            if (assetBundleVersionSaved != Game.assetBundleVersion)
            {
                Debug.Log("Has key, version numbers not matching, clearing cache.");
                Caching.ClearCache();
            }
        }
        else
        {
            Debug.Log("[Caching Utility] Hasn't key, clear cache.");
            Caching.ClearCache();
        }

        // The key is written whether or not the cache was cleared, so later launches with the same
        // version keep their cache.
        PlayerPrefs.SetInt("AssetBundleVersion", Game.assetBundleVersion);
        
        // The flag is set inside GAHeartbeat itself and nothing here clears it, so later checks
        // see it as true once the coroutine has started.
        if (!gaHeartbeatIsRunning)
        {
            StartCoroutine(GAHeartbeat());
        }

        StartCoroutine(WaitForSplashScreen());


    }

    IEnumerator WaitForSplashScreen()
    {
        while (!SplashScreen.isFinished)
        {
            // Yielding 0 waits a single frame before the splash check runs again.
            yield return 0;
        }

        // Once the splash screen has finished, two more frames pass before the game reports itself
        // initialized and shows the tutorial.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        isInitialized = true;

        if (talnovoTutorial)
        {
            talnovoTutorial.enabled = true;
            talnovoTutorial.gameObject.SetActive(true);
        }
    }

    public TalnovoCoroutineSyncer GetCoroutineSyncer()
    {
        return talnovoCoroutineSyncer;
    }

    // Lifecycle management:

    public void SubscribeWebRequest(UnityWebRequest webRequest)
    {
        webRequests.Add(webRequest);
    }

    public void SubscribeCoroutine(IEnumerator coroutine)
    {
        coroutines.Add(coroutine);
    }
    private void OnApplicationQuit()
    {
        TogglePostEffects(false);
    }

    /// <summary>
    /// When a Scene was found, this sets the scene light's shadows to None, then writes the flag to
    /// five effects on the shared post-processing profile.
    /// </summary>
    public void TogglePostEffects(bool onOff)
    {
        if (onOff == true)
        {
            return;
        }

        if (scene)
        {
            scene._light.shadows = LightShadows.None;
        }

        postProcessingProfile.ambientOcclusion.enabled = onOff;
        postProcessingProfile.motionBlur.enabled = onOff;
        postProcessingProfile.vignette.enabled = onOff;
        postProcessingProfile.colorGrading.enabled = onOff;
        postProcessingProfile.bloom.enabled = onOff;
    }

    public void ToggleShadows(bool onOff)
    {
        // This changes the global quality setting and is independent of the per-light shadow mode
        // that the frame-rate handlers change.
        QualitySettings.shadows = onOff ? ShadowQuality.HardOnly : ShadowQuality.Disable;
    }

    public CreatorUI GetCreatorUI()
    {
        return creatorUI;
    }

    public void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void OnRestoreSnapshot()
    {
        if (game != null)
        {
            var _gui = game.gui;

            if (_gui == null) return;

            _gui.OnRestoreSnapshot();
        }
    }

    private void Update()
    {
    }

    private IEnumerator CaptureScreenshotRoutine()
    {
        yield return new WaitForEndOfFrame();
        ScreenCapture.CaptureScreenshot("TalnovoScreenshot_" + Time.time + ".png", 10);
    }

    void OnApplicationPause(bool paused)
    {
        // A quick save happens only while the editor GUI is in its active sub-state; every other
        // GUI state pauses without saving.
        if (gui.guiState == GuiState.editor && gui.guiSubState == GuiSubState.editorActive)
        {
            saveGameController.QuickSave(true);
        }
    }

    #region Sat Nav

    public string GetCurrentSceneId()
    {
        return currentSceneId;
    }

    /// <summary>
    /// Returns the stored id so a caller can set the id and use it in one expression.
    /// </summary>
    public string SetCurrentSceneId(string sceneId)
    {
        currentSceneId = sceneId;

        return currentSceneId;
    }

    /// <summary>
    /// Clears the snapshot, the pending save, the scene id, the title and the game id together,
    /// then returns this so calls can be chained.
    /// </summary>
    public Game UnSetCurrentSceneId()
    {
        saveGameController.SetSnapshot(null);
        saveGameController.currentLoadingSaveGame = null;
        currentSceneId = null;
        currentGameTitle = null;
        currentGameId = 0;

        return this;
    }

    #endregion


    #region Simulation mode:

    public bool AssetBundleSimulationMode()
    {
        return assetBundleSimulationMode;
    }

    #endregion

    public float GetRatioToReferenceDPI()
    {
        return RATIO_TO_REFERENCE_DPI;
    }

    /// <summary>
    /// With setLocal false, the data goes to both the server record and its mirror and the local
    /// record is cleared. With setLocal true, only the local record is set. If the CurrentUser
    /// singleton is not yet set, the fallback lookup writes null whatever data was passed.
    /// </summary>
    public Game SetCurrentUser(UserData currentUserData, bool setLocal = false)
    {
        if (currentUserData != null)
        {
            Debug.Log("[User Controller] Set current user: " + currentUserData.username);
        }

        if (setLocal == false)
        {
            if (CurrentUser.currentUser == null)
            {
                GameObject.Find("CurrentUser").GetComponent<CurrentUser>().currentUserData = null;
            }
            else
            {
                CurrentUser.currentUser.currentUserData = currentUserData;
                CurrentUser.currentUser.currentUserDataLocalMirror = currentUserData;
                CurrentUser.currentUser.currentLocalUserData = null;
            }
        } else
        {
            if (CurrentUser.currentUser == null)
            {
                GameObject.Find("CurrentUser").GetComponent<CurrentUser>().currentLocalUserData = null;
            }
            else
            {
                CurrentUser.currentUser.currentLocalUserData = currentUserData;
            }
        }

        return this;
    }

    public UserData GetCurrentUser() {
        if (CurrentUser.currentUser == null) {
            return null;
        }

        return CurrentUser.currentUser.currentUserData;
    }

    public UserData GetCurrentLocalUser()
    {
        if (CurrentUser.currentUser == null)
        {
            return null;
        }

        return CurrentUser.currentUser.currentLocalUserData;
    }

    
    public float GetPhysicalScreenDiagonal()
    {
        // Dividing pixels by dots per inch gives the size in inches. For example, 1080x1920 at 400
        // dpi gives 2.7 by 4.8 inches.
        float width = Screen.width / Screen.dpi;
        float height = Screen.height / Screen.dpi;

        // Continuing the example, sqrt(7.29 + 23.04) is about 5.51 inches, just over the 5.5
        // tablet threshold.
        float physicalDiagonal = Mathf.Sqrt(Mathf.Pow(width, 2) + Mathf.Pow(height, 2));

        return physicalDiagonal;
    }
    
    public bool IsPhone()
    {
        // When simulatePhone is set, the device counts as a phone even if the diagonal is over 5.5
        // inches, so IsPhone and IsTablet can both return true.
        return !IsTablet() || simulatePhone;
    }

    public bool IsTablet()
    {
        return GetPhysicalScreenDiagonal() > 5.5f;
    }

    public bool IsPortrait()
    {
        return orientation == DeviceOrientationState.Portrait;
    }

    public bool IsLandscape()
    {
        return orientation == DeviceOrientationState.Landscape;
    }

    public AudioMixer GetAudioMaster()
    {
        return master;
    }

    /// <summary>
    /// Framerate controls
    /// </summary>
    public void OnLowFramerate()
    {
        Debug.Log("[Frame Rate Controls] Triggered low frame rate event.");
        // The event is reported only while lowFrameRateActive is false; this method sets the flag
        // and OnRegularFramerate clears it.
        if (lowFrameRateActive == false)
        {
            lowFrameRateActive = true;
            scene._light.shadows = LightShadows.None;
            // The event is sent with the platform as its action, a slash-separated label of
            // resolution, device model and GPU vendor, name and version, and a value of 1.
            googleAnalytics.analytics.TrackEvent("LowFrameRate", Application.platform.ToString(),
                "LowFPS "+ Screen.currentResolution+"/"+SystemInfo.deviceModel+"/"+SystemInfo.graphicsDeviceVendor+"/"+SystemInfo.graphicsDeviceName+"/"+SystemInfo.graphicsDeviceVersion, 1);
        }
        
    }

    public void OnRegularFramerate()
    {
        if (lowFrameRateActive == true)
        {
            // Resetting the flag lets the next low-frame-rate event be handled and reported again.
            lowFrameRateActive = false;
            // This restores the same light that OnLowFramerate turned off.
            scene._light.shadows = LightShadows.Soft;
        }
    }

    private IEnumerator GAHeartbeat()
    {
        gaHeartbeatIsRunning = true;

        int beatCounter = 0;

        while (true)
        {
            // The counter increments after its value is used, so the first pageview is labelled
            // Heartbeat 0. The loop ends only when the coroutine is stopped, for example by
            // StopAllCoroutines in OnDestroy.
            googleAnalytics.analytics.TrackPageview("/heartbeat/"+ Application.platform, "talnovo.example", "Heartbeat " + beatCounter++);

            yield return HEARTBEAT_DELAY;
        }
    }

}
