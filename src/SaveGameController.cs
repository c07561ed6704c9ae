/*
 * Builds, writes, lists, loads and deletes save games as JSON text files in a folder under the
 * persistent data path. It also keeps in-memory undo snapshots and takes camera screenshots.
 * CreateNewSaveGame captures the live scene into a SaveGame, and StoreSaveGame serializes it with
 * JsonUtility to <id>.txt, optionally writing <screenshot>.jpg beside it. GetSaveGame and
 * GetSaveGames read those files back. Initialization must run first, since every file path is
 * built from saveGamePath. All screenshots go through TakeRenderTextureScreenshot, and the
 * repeating capture names its files per scene so GetBuildScreenshotsArray and CleanScreenshots can
 * find them by pattern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Talnovo.Ai;
using Talnovo.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 414

public class SaveGameController : MonoBehaviour
{
    public Game game;


    /// <summary>
    /// Root folder for save files and screenshots; set by Initialization, and left unset if
    /// creating the folder throws.
    /// </summary>
    [HideInInspector] public string saveGamePath;

    /// <summary>
    /// Set by RestoreFromSaveGame before the restore routine starts, so the save being loaded is
    /// already readable from here while the restore runs.
    /// </summary>
    [HideInInspector] public SaveGame currentLoadingSaveGame;

    /// <summary>
    /// Most recent snapshot made by CreateSnapshot or passed to SetSnapshot; it need not be the
    /// last entry of snapshots.
    /// </summary>
    [HideInInspector] public SaveGame snapshot;

    /// <summary>
    /// Undo history in creation order; GetLastSnapshot reads its end and ClearSnapshots empties it.
    /// </summary>
    public List<SaveGame> snapshots = new List<SaveGame>();

    [HideInInspector] public int snapshotIndex;

    [HideInInspector] public SaveGame currentLoadingSnapshot;

    /// <summary>
    /// Handle of the running repeating capture, or null when none runs; it lets
    /// StartScreenshotCoroutine refuse a second copy and lets StopScreenshotCoroutine halt this
    /// exact routine.
    /// </summary>
    private IEnumerator screenshotCoroutine = null;

    /// <summary>
    /// Counts automatic captures; ScreenshotCoroutine maps it onto file ids 1 to 4.
    /// </summary>
    private int screenshotId;
    public RenderTexture screenshotTexture;
    private const int MAX_SCREENSHOTS = 5;
    private const int MAX_SCREENSHOT_SIZE = 1024;

    [HideInInspector] public List<FileInfo> DebugSaveGames = new List<FileInfo>();

    /// <summary>
    /// Must be called before any other method, because all paths hang off saveGamePath. The folder
    /// is created when absent; any exception is logged and swallowed, leaving saveGamePath as it
    /// was.
    /// </summary>
    public void Initialization(Game game)
    {
        this.game = game;

        try
        {
            if (Debug.isDebugBuild)
                Debug.Log("[Savegame Controller] Is Android.");

            var savePath = Application.persistentDataPath;
            savePath = Path.Combine(savePath, "TalnovoSavegames");
            if (!Directory.Exists(savePath))
                Directory.CreateDirectory(savePath);
            if (Debug.isDebugBuild)
                Debug.Log(savePath);
            saveGamePath = savePath;
        }
        catch (Exception e)
        {
            Debug.Log("[Savegame Path Exception]: " + e);
        }

        if (Debug.isDebugBuild)
            Debug.Log("[Savegame Path]: Savegame Path Created");

        if (Debug.isDebugBuild)
            Debug.Log("[Savegame Path]: Savegame Path: " + saveGamePath);

        Debug.Log("[Savegame Controller Path] " + saveGamePath);
    }

    public void Update()
    {
    }

    /// <summary>
    /// Captures the current scene into a new SaveGame held only in memory. A null id gets a fresh
    /// GUID. Only assets flagged isSaved are recorded.
    /// </summary>
    public SaveGame CreateNewSaveGame(string id = null)
    {
        if (id == null)
        {
            id = Guid.NewGuid().ToString();
        }

        // Records the editor camera pose and the current player and style; no player gives 0 and
        // no style gives null.
        var savegame = new SaveGame(id)
        {
            assetBundleVersion = Game.assetBundleVersion,

            editorCameraPosition = game.controls.cameras.editorCamera.transform.position,
            editorCameraRotation = game.controls.cameras.editorCamera.transform.rotation,
            cameraLocalPosition = game.controls.cameras.editorCamera.mainCamera.transform.localPosition,


            currentPlayerAsset = game.assets.currentPlayerAsset ? game.assets.currentPlayerAsset.id : 0,
            currentStyleAsset = game.assets.styleAsset != null ? game.assets.styleAsset.slug : null
        };

        foreach (var asset in game.assets.assets)
        {
            if (!asset.isSaved)
            {
                continue;
            }

            // Null custom overrides are written as -1, matching the field defaults in
            // SaveGameSceneAsset, so a reader can tell an unset value from a real one.
            var saveGameSceneAsset = new SaveGameSceneAsset
            {
                id = asset.id,
                name = asset.name,
                assetName = asset.assetName,
                slug = asset.slug,
                position = asset.transform.position,
                rotation = asset.transform.rotation,
                scale = asset.transform.localScale,
                createdScale = asset.createdScale,
                targetScale = asset.targetScale,
                customHitpoints = asset.CustomMaxHitpoints ?? -1,
                isDead = asset.isDead,
                customWeight = asset.CustomWeight ?? -1,
                activeControlsIndex = asset.GetActiveControlsIndex(),
                activeSkinIndex = asset.GetActiveSkinIndex(),
                dialogueData = asset.DialogueData
            };
            // Character-only overrides; for other assets these fields keep their -1 defaults.
            if (asset is X_CharacterAsset characterAsset)
            {
                saveGameSceneAsset.customJumpPower = characterAsset.CustomJumpPower ?? -1;
                // The behavior is cast to a nullable int so the -1 fallback applies when no custom
                // behavior is set.
                saveGameSceneAsset.customAiBehavior = (int?) characterAsset.CustomAiBehavior ?? -1;
                saveGameSceneAsset.customShootingDistance = characterAsset.CustomShootingDistance ?? -1;
                saveGameSceneAsset.customChargingDistance = characterAsset.CustomChargingDistance ?? -1;
                saveGameSceneAsset.customMovementSpeed = characterAsset.CustomMovementSpeed ?? -1;
                saveGameSceneAsset.customAttackPower = characterAsset.CustomAttackPower ?? -1;
            }

            // Playability and faction are recorded only for assets of this type.
            if (asset is X_FractionAsset fractionAsset)
            {
                saveGameSceneAsset.isPlayable = fractionAsset.isPlayable;
                saveGameSceneAsset.customFaction = (int?) fractionAsset.CustomFraction ?? -1;
            }

            // Each power is stored by name, asset name and slug; popup powers also carry their
            // title and text and change powerType from the default "power" to "popupPower".
            foreach (var power in asset.powers.powers)
            {
                var savePower = new SaveGamePower();
                if (power is X_PopupPower popupPower)
                {
                    savePower.popupTitle = popupPower.popupTitle;
                    savePower.popupText = popupPower.popupText;
                    savePower.powerType = "popupPower";
                }

                savePower.name = power.name;
                savePower.assetName = power.assetName;
                savePower.slug = power.slug;

                saveGameSceneAsset.assignedPowers.Add(savePower);
            }

            // Holder entries are written in the order of anatomy.allEquipmentHolders, so entry k
            // in the save matches holder k on the asset; each entry lists the ids of that holder's
            // stacked items.
            saveGameSceneAsset.savedEquipmentHolders = new List<SaveGameEquipmentHolder>();
            for (var k = 0; k < asset.anatomy.allEquipmentHolders.Length; k++)
            {
                var equipmentHolder = asset.anatomy.allEquipmentHolders[k];
                saveGameSceneAsset.savedEquipmentHolders.Add(new SaveGameEquipmentHolder());
                saveGameSceneAsset.savedEquipmentHolders[k].savedStackedItems = new List<int>();

                foreach (var stackedItem in equipmentHolder.stackedItems)
                {
                    saveGameSceneAsset.savedEquipmentHolders[k].savedStackedItems.Add(stackedItem.id);
                }
            }

            savegame.assetsInScene.Add(saveGameSceneAsset);
        }

        // The style asset is appended after the saved assets whether or not it is flagged isSaved,
        // with only identity and transform, so its custom fields keep their defaults.
        if (game.assets.styleAsset != null)
        {
            var saveGameSceneStyleAsset = new SaveGameSceneAsset
            {
                id = game.assets.styleAsset.id,
                name = game.assets.styleAsset.name,
                assetName = game.assets.styleAsset.assetName,
                slug = game.assets.styleAsset.slug,
                position = game.assets.styleAsset.transform.position,
                rotation = game.assets.styleAsset.transform.rotation,
                scale = game.assets.styleAsset.transform.localScale
            };
            savegame.assetsInScene.Add(saveGameSceneStyleAsset);
        }

        // Inventory entries come from the editor GUI's inventory, not from the scene assets.
        foreach (var item in game.gui.GetGuiEditor().editorButtons.inventory.assetInventoryItems)
        {
            savegame.inventoryAssets.Add(new SaveGameInventoryItem(item.slug, item.item.assetName, item.item.name));
        }

        return savegame;
    }

    /// <summary>
    /// Writes the save as JSON to &lt;id&gt;.txt, overwriting any file of that name, then attaches
    /// that file's FileInfo to the SaveGame. A failed screenshot is logged and the save still
    /// proceeds; a failed file write is not caught here.
    /// </summary>
    public IEnumerator StoreSaveGame(SaveGame savegame, bool takeScreenshot)
    {
        // take screenshot to use in thumbmnail
        if (takeScreenshot)
        {
            try
            {
                var screenshotBytes = TakeRenderTextureScreenshot(game.controls.cameras.activeCamera,
                    MAX_SCREENSHOT_SIZE, MAX_SCREENSHOT_SIZE);
                // The thumbnail is named after savegame.screenshot, which the constructor sets to
                // the id, so DeleteSaveGame finds it as <id>.jpg unless screenshot was changed.
                StoreScreenshot(screenshotBytes, game.saveGameController.saveGamePath + "/" + savegame.screenshot + ".jpg");
            }
            catch (Exception e)
            {
                Debug.Log("[Take Screenshot Exception]: " + e);
            }
        }
        
        var saveGameString = JsonUtility.ToJson(savegame);
       
        var path = saveGamePath + Path.DirectorySeparatorChar + savegame.id + ".txt";
        var sw = new StreamWriter(path);
        sw.Write(saveGameString);
        sw.Close();
        game.canvas.enabled = true;

        // GetSaveGameFile only builds a FileInfo for the path; the file was just written, so it
        // exists at this point.
        savegame.SetFileInfo(GetSaveGameFile(savegame.id));

        yield return null;
    }

    /// <summary>
    /// Starts the quick save on the game's coroutine runner and returns at once, before the file is
    /// written.
    /// </summary>
    public void QuickSave(bool takeScreenshot = true)
    {
        game.StartCoroutine(QuickSaveRoutine(takeScreenshot));
    }

    private IEnumerator QuickSaveRoutine(bool takeScreenshot)
    {
        // A missing scene id, or the value "-1", is replaced by a new GUID. The scene id becomes
        // the save id, so later quick saves of the same scene overwrite the same file.
        if (game.GetCurrentSceneId() == null || game.GetCurrentSceneId() == "-1")
        {
            game.SetCurrentSceneId(Guid.NewGuid().ToString());
        }

        var saveGame = CreateNewSaveGame(game.GetCurrentSceneId());

        yield return game.StartCoroutine(StoreSaveGame(saveGame, takeScreenshot));
    }

    /// <summary>
    /// Reads and parses &lt;id&gt;.txt; a missing file throws from File.ReadAllText. The returned
    /// save has no FileInfo attached.
    /// </summary>
    public SaveGame GetSaveGame(string id)
    {
        var info = new FileInfo(saveGamePath + "/" + id + ".txt");
        var saveGameJsonString = File.ReadAllText(info.FullName);
        var saveGame = JsonUtility.FromJson<SaveGame>(saveGameJsonString);
        return saveGame;
    }

    /// <summary>
    /// Builds the FileInfo without touching the disk, so the file may not exist.
    /// </summary>
    public FileInfo GetSaveGameFile(string id)
    {
        var info = new FileInfo(saveGamePath + "/" + id + ".txt");

        return info;
    }

    /// <summary>
    /// Loads every .txt file in the save folder, newest write first. The first yield defers the
    /// work by one frame. The list is then yielded as the enumerator's current value and also
    /// handed to the optional callback. A file that fails to read or parse throws out of the
    /// routine.
    /// </summary>
    public IEnumerator GetSaveGames(UnityAction<List<SaveGame>> callback = null)
    {
        yield return null;

        if (!Directory.Exists(saveGamePath))
        {
            Directory.CreateDirectory(saveGamePath);
        }

        var saveGameDirectory = new DirectoryInfo(saveGamePath);
        var files = saveGameDirectory.GetFiles("*.txt");
        // Descending order: comparing f2 to f1 puts the latest LastWriteTime first.
        Array.Sort(files, (f1, f2) => f2.LastWriteTime.CompareTo(f1.LastWriteTime));
        var saveGames = new List<SaveGame>();
        foreach (var info in files)
        {
            var saveGameJsonString = File.ReadAllText(info.FullName);
            var saveGame = JsonUtility.FromJson<SaveGame>(saveGameJsonString);
            saveGame.SetFileInfo(info);
            saveGames.Add(saveGame);
        }

        yield return saveGames;

        callback?.Invoke(saveGames);
    }

    public void RestoreFromSaveGame(SaveGame saveGame)
    {
        currentLoadingSaveGame = saveGame;
        game.StartCoroutine(game.sceneController.RestoreSceneRoutine(saveGame, true, false));
    }

    public void StoreScreenshot(byte[] bytes, string path)
    {
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Removes the text file and both possible thumbnail extensions; File.Delete does not throw for
    /// a file that is absent.
    /// </summary>
    public void DeleteSaveGame(SaveGame saveGame)
    {
        File.Delete(saveGamePath + "/" + saveGame.id + ".txt");
        File.Delete(saveGamePath + "/" + saveGame.id + ".png");
        File.Delete(saveGamePath + "/" + saveGame.id + ".jpg");
    }

    /// <summary>
    /// Undo snapshots are only taken while the editor is active, unless force is set. They
    /// stay in memory and are never written to disk here. Returns this so calls can be chained.
    /// </summary>
    public SaveGameController CreateSnapshot(bool force = false)
    {
        if (game.gui.guiSubState == GuiSubState.editorActive || force)
        {
            // Same scene id rule as the quick save, so the snapshot's id equals the scene id.
            if (game.GetCurrentSceneId() == null || game.GetCurrentSceneId() == "-1")
            {
                game.SetCurrentSceneId(Guid.NewGuid().ToString());
            }

            snapshot = CreateNewSaveGame(game.GetCurrentSceneId());
            snapshots.Add(snapshot);
        }

        return this;
    }

    public SaveGame GetSnapshot()
    {
        return snapshot;
    }

    public List<SaveGame> GetSnapshots()
    {
        return snapshots;
    }

    public SaveGame GetLastSnapshot()
    {
        // Returns null rather than throwing when no snapshot exists.
        if (snapshots.Count == 0)
        {
            return null;
        }

        return snapshots[snapshots.Count - 1];
    }

    public void ClearSnapshots()
    {
        snapshots.Clear();
    }

    /// <summary>
    /// Replaces only the current snapshot; the snapshots list is left unchanged.
    /// </summary>
    public SaveGameController SetSnapshot(SaveGame snapshot)
    {
        this.snapshot = snapshot;
        return this;
    }

    public int GetCurrentSnapshotIndex()
    {
        return snapshotIndex;
    }

    /// <summary>
    /// Collects this scene's capture files matching screen_&lt;sceneId&gt;_*.jpg and returns each
    /// file name with its bytes as base64. No matching files gives an empty array.
    /// </summary>
    public ThumbnailElement[] GetBuildScreenshotsArray()
    {
        var result = new List<ThumbnailElement>();

        var saveGameDirectory = new DirectoryInfo(saveGamePath);
        var files = saveGameDirectory.GetFiles("screen_" + game.GetCurrentSceneId() + "_*.jpg");

        foreach (var info in files)
        {
            var thumbnailElement = new ThumbnailElement();

            thumbnailElement.filename = info.Name;
            var binaryData = File.ReadAllBytes(info.FullName);
            thumbnailElement.base64encoded = Convert.ToBase64String(binaryData);
            result.Add(thumbnailElement);
        }

        var resultArray = new ThumbnailElement[result.Count];
        result.CopyTo(resultArray);

        Debug.LogWarning("GetBuildScreenshotsArray: result.Length is " + resultArray.Length);

        return resultArray;
    }

    /// <summary>
    /// Example: scene id "abc", 1024, 1024 and id 3 give "screen_abc_1024x1024_3.jpg".
    /// </summary>
    private string GenerateFileName(int width, int height, int id)
    {
        return String.Format("screen_" + game.GetCurrentSceneId() + "_{0}x{1}_{2}.jpg", width, height, id);
    }

    /// <summary>
    /// Deletes capture files by the same name pattern GenerateFileName produces; the given id must
    /// be the scene id the captures were taken under.
    /// </summary>
    public void CleanScreenshots(string saveGameID)
    {
        var saveGameDirectory = new DirectoryInfo(saveGamePath);
        var files = saveGameDirectory.GetFiles("screen_" + saveGameID + "_*.jpg");

        foreach (var info in files)
        {
            info.Delete();
        }
    }

    /// <summary>
    /// Starts at most one capture routine; a call while one is stored does nothing.
    /// </summary>
    public void StartScreenshotCoroutine()
    {
        if (screenshotCoroutine != null) return;
        screenshotCoroutine = ScreenshotCoroutine();
        game.StartCoroutine(screenshotCoroutine);
    }

    /// <summary>
    /// Clearing the field allows StartScreenshotCoroutine to run a new routine later.
    /// </summary>
    public void StopScreenshotCoroutine()
    {
        if (screenshotCoroutine is null) return;
        game.StopCoroutine(screenshotCoroutine);
        screenshotCoroutine = null;
    }

    /// <summary>
    /// Waits for the end of the frame, then writes one capture with file id 0, a slot the repeating
    /// routine never uses, overwriting any earlier manual capture of this scene.
    /// </summary>
    public IEnumerator ManualScreenshot()
    {
        yield return new WaitForEndOfFrame();
        var camOV = game.controls.cameras.activeCamera;
        var bytes = TakeRenderTextureScreenshot(camOV, MAX_SCREENSHOT_SIZE, MAX_SCREENSHOT_SIZE);
        var filename = GenerateFileName(
            MAX_SCREENSHOT_SIZE,
            MAX_SCREENSHOT_SIZE,
            0);
        var path = Path.Combine(saveGamePath, filename);
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// Captures repeatedly until stopped. File ids cycle 1, 2, 3, 4, 1, and so on, so at most four
    /// automatic files exist per scene and older ones are overwritten. The wait grows by half each
    /// time: 1, 1.5, 2.25, 3.375 seconds.
    /// </summary>
    public IEnumerator ScreenshotCoroutine()
    {
        var interval = 1f;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            var camOV = game.controls.cameras.activeCamera;

            var bytes = TakeRenderTextureScreenshot(camOV, MAX_SCREENSHOT_SIZE, MAX_SCREENSHOT_SIZE);
            var filename = GenerateFileName(
                MAX_SCREENSHOT_SIZE,
                MAX_SCREENSHOT_SIZE,
                screenshotId++ % 4 + 1);

            var path = Path.Combine(saveGamePath, filename);
            File.WriteAllBytes(path, bytes);
            yield return new WaitForSeconds(interval);
            interval *= 1.5f;
        }
    }


    /// <summary>
    /// Fills DebugSaveGames with every non-.meta file in the SaveGames folder under
    /// Application.dataPath, clearing earlier entries first; a missing folder throws from GetFiles.
    /// </summary>
    private void LoadDebugSaveGames()
    {
        DebugSaveGames.Clear();

        var savePath = Application.dataPath + Path.DirectorySeparatorChar + "SaveGames";

        var saveGameDirectory = new DirectoryInfo(savePath);
        var files = saveGameDirectory.GetFiles();
        foreach (var fileInfo in files)
        {
            if (fileInfo.Extension == ".meta") continue;
            DebugSaveGames.Add(fileInfo);
        }
    }

    /// <summary>
    /// Renders the camera once into the shared screenshot render texture and returns the pixels as
    /// JPG bytes. The image size is the render texture's own width and height. RenderTexture.active
    /// and the camera's target are restored afterwards so normal rendering continues.
    /// </summary>
    public byte[] TakeRenderTextureScreenshot(Camera _camera, int width, int height)
    {
        _camera.targetTexture = game.controls.cameras.screenshotRenderTexture;

        var previous = RenderTexture.active;
        RenderTexture.active = _camera.targetTexture;
        _camera.Render();
        var targetTexture = _camera.targetTexture;
        var portraitImage = new Texture2D(targetTexture.width, targetTexture.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the active render texture, which is why active is switched before
        // rendering and restored only after this read.
        portraitImage.ReadPixels(new Rect(0.0f, 0.0f, targetTexture.width, targetTexture.height), 0, 0);
        RenderTexture.active = previous;
        _camera.targetTexture = null;

        var bytes = portraitImage.EncodeToJPG();
        // The temporary texture is destroyed so repeated captures do not pile up textures.
        Destroy(portraitImage);
        return bytes;
    }
}

/// <summary>
/// Root of the JSON save file; JsonUtility writes its public serializable fields.
/// </summary>
[Serializable]
public class SaveGame
{
    /// <summary>
    /// universal scene id
    /// </summary>
    public string id;

    public string name;

    /// <summary>
    /// used to store gui information like complete time and screenshot filename
    /// is not serialized in json
    /// </summary>
    public FileInfo fileInfo;

    public string screenshot;

    public int ambassadorId;

    public int assetBundleVersion;

    public int currentPlayerAsset;

    public string currentStyleAsset;

    public List<SaveGameSceneAsset> assetsInScene = new List<SaveGameSceneAsset>();

    public List<SaveGameInventoryItem> inventoryAssets = new List<SaveGameInventoryItem>();

    public List<SaveGameInventoryItem> inventoryPowers = new List<SaveGameInventoryItem>();

    public bool blueprintDone;

    public bool[] blueprintStepsCompleted = new bool[0];

    public Vector3 editorCameraPosition = Vector3.zero;

    public Quaternion editorCameraRotation = Quaternion.identity;

    public Vector3 cameraLocalPosition = new Vector3(0, 0, -12);

    public string originalAuthor;

    public string editingAuthor;

    public bool useBlueprint = true;

    public bool isMultiplayer;

    public int playableAssetCount = 1;


    public SaveGame(string id)
    {
        this.id = id;
        // The screenshot name starts equal to the id, which ties the thumbnail file to the save
        // file's name.
        screenshot = id;
        cameraLocalPosition = new Vector3(0, 0, -12);
        useBlueprint = true;
    }

    public void SetFileInfo(FileInfo fileInfo)
    {
        this.fileInfo = fileInfo;
    }
}


[Serializable]
public class ThumbnailElement
{
    public string filename;
    public string base64encoded;
}

/// <summary>
/// One scene asset in a save. The custom numeric fields use -1 for not set, as written by
/// CreateNewSaveGame.
/// </summary>
[Serializable]
public class SaveGameSceneAsset
{
    public int id;
    public string name;
    public string assetName;
    public string slug;


    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;
    public Vector3 targetScale;
    public Vector3 createdScale;


    public int customHitpoints = -1;


    public float customMovementSpeed = -1;


    public float customAttackPower = -1;


    public float customChargingDistance = -1;


    public float customShootingDistance = -1;


    public float customJumpPower = -1;

    public float customWeight = -1;

    public List<SaveGamePower> assignedPowers = new List<SaveGamePower>();

    //contains asset ids
    public List<int> stackedItems = new List<int>();

    public List<SaveGameEquipmentHolder> savedEquipmentHolders = new List<SaveGameEquipmentHolder>();

    public bool isDead;

    public bool isPlayable;

    public int activeControlsIndex;

    public int activeSkinIndex;

    public int customFaction = -1;

    public int customAiBehavior = -1;
    
    public DialogueData dialogueData;
    
}

[Serializable]
public class SaveGameEquipmentHolder
{
    public List<int> savedStackedItems = new List<int>();
}

[Serializable]
public class SaveGamePower
{
    public string name;
    public string assetName;
    public int assetId;
    public string slug;
    public SaveGamePowerSettings assignedPowerSettings;


    public string popupTitle;
    public string popupText;


    public List<SaveGameAdditionalPower> additionalPowers = new List<SaveGameAdditionalPower>();

    /// <summary>
    /// Set to "popupPower" for popup powers by CreateNewSaveGame; the stored value is this string,
    /// not the PowerType enum below.
    /// </summary>
    public string powerType = "power";

    public enum PowerType
    {
        Power,
        PopupPower,
        AnotherPower
    }
}

[Serializable]
public class SaveGameAdditionalPower
{
    public string name;
    public string assetName;
    public int assetId;
    public string slug;
    public SaveGamePowerSettings assignedPowerSettings;
}

[Serializable]
public class SaveGamePowerSettings
{
    public string name;
}

[Serializable]
public class SaveGameInventoryItem
{
    public string slug;
    public string assetName;
    public string title;

    /// <summary>
    /// CreateNewSaveGame fills title from the inventory item's name.
    /// </summary>
    public SaveGameInventoryItem(string slug, string assetName, string title)
    {
        this.slug = slug;
        this.assetName = assetName;
        this.title = title;
    }
}
