/*
 * Carries load requests across scene changes as a persistent singleton. Callers set a task, the
 * serialized pack or savegame JSON and the post details, then call CallSceneHandler.
 * CallSceneHandler parses the JSON for that task and loads CleanupScene. The sceneLoaded handler
 * registered in Initialization sees CleanupScene become active, unloads every loaded asset bundle,
 * and loads the stored initial scene or "Talnovo". Code in that scene can then read back GetPack,
 * GetSavegame and the other values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Initialization call. Later instances leave it unchanged and are not
    /// kept across loads.
    /// </summary>
    public static SceneHandler sceneHandler = null;

    public enum Task { None, LoadMainMenu, LoadPack, LoadSavegame, LoadGame, LoadChannel };
    /// <summary>
    /// taskOrigin holds the task that was current before the last SetTask, unless SetTaskOrigin
    /// overrides it.
    /// </summary>
    private Task task, taskOrigin;

    public int channelId;
    private bool channelIsActive = false;

    public string mainMenuPanelTag = "MainMenuPanelHome";
    private string savegameString;
    SaveGame savegame;
    int highscore;

    string packString;
    Pack pack;

    private int postId;
    string title;
    string description;
    string creator;
    int creatorId;
    int plays;

    string registerPlaySceneUrl;

    private bool isInitialized;

    private Game game;


    public void Initialization(Game game)
    {
        // game is refreshed on every call before the guard, so a repeated call only swaps the Game
        // reference.
        this.game = game;

        // Stops the sceneLoaded handler from being added twice, which would unload bundles and
        // load the initial scene twice per cleanup.
        if (isInitialized) { return; }

        if (sceneHandler == null)
        {
            DontDestroyOnLoad(gameObject);
            sceneHandler = this;
        }

        // Unload all loaded assetbundles after the cleanup scene has been loaded.
        SceneManager.sceneLoaded += (a, b) =>
        {
            // Tests the active scene rather than the handler's arguments; LoadScene in single mode
            // makes the newly loaded scene active.
            if (SceneManager.GetActiveScene().name == "CleanupScene")
            {
                // Unload all loaded asset bundles.
                AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();

                Debug.Log("[Scene Handler] All asset bundles unloaded.");

                // Load the Initial Scene
                if (!string.IsNullOrEmpty(PersistentSceneData.persistentSceneData.initialScene))
                {
                    Debug.Log("[Persistent Scene Data] Using Initial Scene: " + PersistentSceneData.persistentSceneData.initialScene);
                    SceneManager.LoadScene(PersistentSceneData.persistentSceneData.initialScene);
                }
                else
                {
                    SceneManager.LoadScene("Talnovo");
                }
            }
        };

        isInitialized = true;
    }

    public void SetTask(Task task)
    {
        // For example, with task LoadPack, calling SetTask(LoadGame) leaves taskOrigin as
        // LoadPack.
        taskOrigin = this.task;
        this.task = task;
    }

    public Task GetTask()
    {
        return task;
    }

    public SaveGame GetSavegame()
    {
        return savegame;
    }

    public void SetHighscore(int highscore)
    {
        this.highscore = highscore;
    }

    public int GetHighscore()
    {
        return highscore;
    }

    public void SetMainMenuPanelTag(string mainMenuPanelTag)
    {
        this.mainMenuPanelTag = mainMenuPanelTag;
    }

    public string GetMainMenuPanelTag()
    {
        return mainMenuPanelTag;
    }

    public Pack GetPack()
    {
        return pack;
    }

    public void SetSavegameString(string savegameString)
    {
        this.savegameString = savegameString;
    }

    public void SetPackString(string packString)
    {
        this.packString = packString;
    }

    public void SetPostId(int postId)
    {
        this.postId = postId;
    }

    public int GetPostId()
    {
        return postId;
    }

    public void SetTitle(string title)
    {
        this.title = title;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetDescription(string description)
    {
        this.description = description;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetCreator(string creator)
    {
        this.creator = creator;
    }

    public string GetCreator()
    {
        return creator;
    }

    public void SetCreatorId(int creatorId)
    {
        this.creatorId = creatorId;
    }

    public int GetCreatorId()
    {
        return creatorId;
    }

    public void SetPlays(int plays)
    {
        this.plays = plays;
    }

    public int GetPlays()
    {
        return plays;
    }

    public void SetRegisterPlaySceneUrl(string registerPlaySceneUrl)
    {
        this.registerPlaySceneUrl = registerPlaySceneUrl;
    }

    public string GetRegisterPlaySceneUrl()
    {
        return registerPlaySceneUrl;
    }

    public void SetTaskOrigin(Task task)
    {
        this.taskOrigin = task;
    }

    public Task GetTaskOrigin()
    {
        return taskOrigin;
    }

    public void CallSceneHandler()
    {
        // LoadGame and LoadSavegame both parse savegameString, while None, LoadMainMenu and
        // LoadChannel parse nothing and go straight to cleanup. Each string is cleared after
        // parsing, so it is used by only one call.
        switch (task)
        {
            case Task.LoadPack:
                Debug.Log("[Load Pack]: 3");
                pack = JsonUtility.FromJson<Pack>(packString);
                packString = null;
                break;
            case Task.LoadSavegame:
                savegame = JsonUtility.FromJson<SaveGame>(savegameString);
                savegameString = null;
                break;
            case Task.LoadGame:
                savegame = JsonUtility.FromJson<SaveGame>(savegameString);
                Debug.Log("[Scene Handler]: " + savegameString);
                Debug.Log(savegame);
                savegameString = null;
                break;
        }

        // Runs for every task; the rest of the load happens in the sceneLoaded handler once
        // CleanupScene is active.
        SceneManager.LoadScene("CleanupScene");
    }
}
