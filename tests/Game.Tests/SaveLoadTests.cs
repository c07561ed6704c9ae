/*
 * Tests saving and loading scenes by driving the game with Start's commands and reading Game.game
 * and the files under the data folder's TalnovoSavegames. Several tests share
 * RestartWithTheQuickSave: it quick-saves the town with an app pause, starts again with a fresh
 * data folder, copies the saves into it and opens the build view, so that exactly one draft is
 * listed. The remaining tests round-trip a SaveGame through JsonUtility, order listed saves by
 * write time and delete saves by id. Dispose resets offline mode and the time scale after each
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Talnovo.Conditions;
using Talnovo.Creator.UI;
using Talnovo.DialogueSystem;
using UnityEngine;
using Xunit;
using static Start;

// The save and load jobs, from the start: the build view's load-from-JSON button (its town save), the
// quick save, the drafts list, opening and deleting a draft.
public class SaveLoadTests : IDisposable
{
    /// <summary>
    /// Scene hierarchy paths; Draft names the cloned row of a listed draft, and its Button_Edit and
    /// Button_Delete children are tapped through it.
    /// </summary>
    const string LoadButton = "Canvas/CreatorUI/BuildView/LoadSavegameFromJSON/Button_Load";
    const string Draft = "Canvas/CreatorUI/BuildView/Drafts/Draft(Clone)";

    // Restore, offline mode and the paused time are the engine's and the network's, not the scene's.
    public void Dispose()
    {
        // xUnit disposes the test class after each test, so offline mode or a paused time left by
        // one test does not reach the next.
        PhotonNetwork.offlineMode = false;
        Time.timeScale = 1f;
    }

    static string Saves(string data)
    {
        return Path.Combine(data, "TalnovoSavegames");
    }

    // The town quick saved by the app's pause, then a new start of the game with the same saves.
    static string RestartWithTheQuickSave()
    {
        // TownInTheEditor returns the data folder, so saves is the folder that the pause's quick
        // save writes into.
        string saves = Saves(TownInTheEditor());
        Run("call _Game Game.OnApplicationPause True", "frames 5");
        // Load hands back a different data folder; without the copy, the new start's drafts list
        // would be empty. File.Copy does not overwrite, so the new folder must not already hold a
        // file with the same name.
        string data = Start.Load();
        foreach (string file in Directory.GetFiles(saves))
        {
            File.Copy(file, Path.Combine(Saves(data), Path.GetFileName(file)));
        }
        // Opening the build view is what lists the copied draft, which the callers then tap or
        // count.
        Run("tap Button_Build_New_Game", "frames 5");
        return data;
    }

    static X_Asset Asset(string slug)
    {
        // Single fails on a missing slug or a duplicate one, so each slug looked up must occur
        // exactly once in the scene.
        return Game.game.assets.assets.Single(a => a.slug == slug);
    }

    [Fact]
    public void TheJsonButtonRestoresItsSaveWithItsTransformsAndCustomValues()
    {
        Start.Load();

        // The 100 frames give the load from JSON time to finish before the scene is read.
        Run("tap Button_Build_New_Game", "tap " + LoadButton, "frames 100");

        Assert.Equal("town-from-json", Game.game.GetCurrentSceneId());
        Assert.Equal("x_style_town", Game.game.assets.styleAsset.slug);
        X_Asset castle = Asset("x_castle_base_large");
        Assert.Equal(new Vector3(2f, 0f, 3f), castle.transform.position);
        // The angle is compared to three decimals because it comes back from a stored rotation as
        // a float.
        Assert.Equal(90f, castle.transform.eulerAngles.y, 3);
        Assert.Equal(50, castle.CustomMaxHitpoints);
        // Null means the asset has no custom value; the castle has custom hit points but no custom
        // weight, and the office has the reverse.
        Assert.Null(castle.CustomWeight);
        X_Asset office = Asset("x_buildingofficeroundroof");
        Assert.Equal(Vector3.one * 2f, office.transform.localScale);
        Assert.Equal(7f, office.CustomWeight);
        Assert.Null(office.CustomMaxHitpoints);
    }

    [Fact]
    public void PausingTheAppInTheEditorQuickSavesTheSceneAndAThumbnail()
    {
        string saves = Saves(TownInTheEditor());

        Run("call _Game Game.OnApplicationPause True", "frames 5");

        SaveGame save = JsonUtility.FromJson<SaveGame>(File.ReadAllText(Path.Combine(saves, "town-from-json.txt")));
        Assert.Equal("x_style_town", save.currentStyleAsset);
        SaveGameSceneAsset castle = save.assetsInScene.Single(a => a.slug == "x_castle_base_large");
        // In the file an absent custom value is written as -1, so the castle's missing weight
        // reads -1f and, at 790, the office's missing hit points read -1.
        Assert.Equal(("Castle", new Vector3(2f, 0f, 3f), Vector3.one, 50, -1f), (castle.name, castle.position, castle.scale, castle.customHitpoints, castle.customWeight));
        Assert.Equal(90f, castle.rotation.eulerAngles.y, 3);
        SaveGameSceneAsset office = save.assetsInScene.Single(a => a.slug == "x_buildingofficeroundroof");
        Assert.Equal((Vector3.one * 2f, -1, 7f), (office.scale, office.customHitpoints, office.customWeight));
        byte[] thumbnail = File.ReadAllBytes(Path.Combine(saves, "town-from-json.jpg"));
        // Only the thumbnail's first two bytes are checked, not its picture.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, thumbnail.Take(2));
    }

    [Fact]
    public void LeavingTheEditorForTheMainMenuQuickSavesTheScene()
    {
        string saves = Saves(TownInTheEditor());

        Run("key Escape", "tap Canvas/PauseMenu/Button_QuitEditor", "frames 10");

        Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
        SaveGame save = JsonUtility.FromJson<SaveGame>(File.ReadAllText(Path.Combine(saves, "town-from-json.txt")));
        Assert.Contains(save.assetsInScene, a => a.slug == "x_castle_base_large");
    }

    [Fact]
    public void TheBuildViewListsTheSavedDraftAndOpeningItRestoresItInTheEditor()
    {
        RestartWithTheQuickSave();
        // Assert.Single fails unless exactly one draft row exists, which shows that the copied
        // quick save is listed once.
        GameDetails draft = Assert.Single(Game.game.GetCreatorUI().GetComponentsInChildren<GameDetails>());
        Assert.Equal("town-from-json", JsonUtility.FromJson<SaveGame>(draft.GetGameData().scene_data).id);

        Run("tap " + Draft + "/Button_Edit", "frames 100");

        Assert.Equal(GuiSubState.editorActive, Game.game.gui.guiSubState);
        Assert.Equal("town-from-json", Game.game.GetCurrentSceneId());
        Assert.Equal(new Vector3(-4f, 0f, 1f), Asset("x_buildingofficeroundroof").transform.position);
        Assert.Equal(7f, Asset("x_buildingofficeroundroof").CustomWeight);
        Assert.Equal(50, Asset("x_castle_base_large").CustomMaxHitpoints);
        // Once the load has finished, the loading condition allows other actions again.
        Assert.True(ConditionHandler.LoadingScene.IsAllowed());
    }

    [Fact]
    public void ADraftIsDeletedAfterTheModalIsConfirmed()
    {
        string saves = Saves(RestartWithTheQuickSave());

        // Delete only opens the modal, so the file must still exist until confirmButton is tapped.
        Run("tap " + Draft + "/Button_Delete", "frames 60");
        Assert.True(File.Exists(Path.Combine(saves, "town-from-json.txt")));
        Run("tap Canvas/Modal/confirmButton", "frames 5");

        Assert.False(File.Exists(Path.Combine(saves, "town-from-json.txt")));
        Assert.Empty(Game.game.GetCreatorUI().GetComponentsInChildren<GameDetails>());
    }

    [Fact]
    public void ADraftThatIsOpeningIsNotDeleted()
    {
        string saves = Saves(RestartWithTheQuickSave());

        // Delete and its confirmation come three frames after Edit, while the draft is still
        // opening; the file stays, and DeleteDraft is allowed again once the load has finished.
        Run("tap " + Draft + "/Button_Edit", "tap " + Draft + "/Button_Delete", "frames 3", "tap Canvas/Modal/confirmButton", "frames 100");

        Assert.True(File.Exists(Path.Combine(saves, "town-from-json.txt")));
        Assert.True(ConditionHandler.DeleteDraft.IsAllowed());
    }

    // Leaving for the main menu while a draft opens cancels the load; the draft opens again after it.
    [Fact]
    public void ADraftWhoseOpeningWasCancelledOpensAgain()
    {
        RestartWithTheQuickSave();

        Run("tap " + Draft + "/Button_Edit");
        // Called directly, with no frame run since the Edit tap, so the load is cancelled while it
        // is still in progress.
        Game.game.gui.GoBackToMainMenu();
        Run("frames 5", "tap " + Draft + "/Button_Edit", "frames 100");

        Assert.Equal(GuiSubState.editorActive, Game.game.gui.guiSubState);
        Assert.Equal("town-from-json", Game.game.GetCurrentSceneId());
    }

    // The rules the jobs rest on.

    [Fact]
    public void EverySaveGameFieldIsWrittenAndReadBack()
    {
        // Every field gets a value other than its default, so that a field lost or misread in
        // serialization would change the second JSON.
        SaveGame save = new SaveGame("7") { name = "Town", ambassadorId = 3, assetBundleVersion = 108, currentPlayerAsset = 5, currentStyleAsset = "x_style_town",
            blueprintDone = true, blueprintStepsCompleted = new[] { true, false }, editorCameraPosition = new Vector3(1, 2, 3), editorCameraRotation = Quaternion.Euler(10, 20, 30),
            cameraLocalPosition = new Vector3(0, 1, -8), originalAuthor = "ann", editingAuthor = "bob", useBlueprint = false, isMultiplayer = true, playableAssetCount = 2 };
        save.assetsInScene.Add(new SaveGameSceneAsset { id = 5, name = "Knight", assetName = "X_Knight", slug = "x_knight", position = Vector3.one, rotation = Quaternion.Euler(0, 45, 0),
            scale = Vector3.one * 2, targetScale = Vector3.one * 3, createdScale = Vector3.one * 4, customHitpoints = 9, customMovementSpeed = 1.5f, customAttackPower = 2.5f,
            customChargingDistance = 3.5f, customShootingDistance = 4.5f, customJumpPower = 5.5f, customWeight = 6.5f, stackedItems = new List<int> { 8 },
            savedEquipmentHolders = new List<SaveGameEquipmentHolder> { new SaveGameEquipmentHolder { savedStackedItems = new List<int> { 6 } } },
            isDead = true, isPlayable = true, activeControlsIndex = 1, activeSkinIndex = 2, customFaction = 3, customAiBehavior = 1,
            dialogueData = new DialogueData { dialogueBubbleData = new List<DialogueBubbleData> { new DialogueBubbleData { content = "Hi" } } } });
        save.assetsInScene[0].assignedPowers.Add(new SaveGamePower { name = "Popup", assetName = "X_PopupPower", assetId = 4, slug = "x_popuppower", popupTitle = "T", popupText = "P",
            powerType = "popupPower", assignedPowerSettings = new SaveGamePowerSettings { name = "s" },
            additionalPowers = new List<SaveGameAdditionalPower> { new SaveGameAdditionalPower { name = "A", assetName = "X_A", assetId = 2, slug = "x_a", assignedPowerSettings = new SaveGamePowerSettings { name = "t" } } } });
        save.inventoryPowers.Add(new SaveGameInventoryItem("x_popuppower", "X_PopupPower", "Popup"));
        // fileInfo is given a value only so that 890 and 891 can show it is neither written nor
        // read back.
        save.SetFileInfo(new FileInfo("7.txt"));

        string json = JsonUtility.ToJson(save);
        SaveGame read = JsonUtility.FromJson<SaveGame>(json);

        // Equal JSON before and after the read shows that every serialized field survives the
        // round trip, nested lists included.
        Assert.Equal(json, JsonUtility.ToJson(read));
        // Each public field of the three types must appear as a JSON key, except fileInfo, which
        // is left out on purpose.
        foreach (FieldInfo field in typeof(SaveGame).GetFields().Concat(typeof(SaveGameSceneAsset).GetFields()).Concat(typeof(SaveGamePower).GetFields()).Where(f => f.Name != "fileInfo"))
        {
            Assert.Contains("\"" + field.Name + "\":", json);
        }
        Assert.DoesNotContain("fileInfo", json);
        Assert.Null(read.fileInfo);
        Assert.Equal(Quaternion.Euler(10, 20, 30), read.editorCameraRotation);
        Assert.Equal("t", read.assetsInScene[0].assignedPowers[0].additionalPowers[0].assignedPowerSettings.name);
    }

    [Fact]
    public void SavesAreListedNewestFirst()
    {
        string saves = Saves(Start.Load());
        // Only the offsets matter: with hours 2, 0 and 5, newest first gives c (5), a (2), b (0).
        DateTime day = new DateTime(2024, 5, 1, 12, 0, 0);
        foreach ((string id, int hours) in new[] { ("a", 2), ("b", 0), ("c", 5) })
        {
            string path = Path.Combine(saves, id + ".txt");
            File.WriteAllText(path, JsonUtility.ToJson(new SaveGame(id)));
            File.SetLastWriteTime(path, day.AddHours(hours));
        }
        List<SaveGame> listed = null;

        // GetSaveGames is a coroutine that hands its list to the callback; listed stays null until
        // the two frames run it.
        Game.game.StartCoroutine(Game.game.saveGameController.GetSaveGames(l => listed = l));
        Commands.Frames(2);

        Assert.Equal(new[] { "c", "a", "b" }, listed.Select(s => s.id));
        // The newest save's fileInfo carries its file's write time, five hours after the base
        // time.
        Assert.Equal(day.AddHours(5), listed[0].fileInfo.LastWriteTime);
    }

    [Fact]
    public void DeletingASaveRemovesItsFileAndThumbnailsAndAMissingOneIsNoError()
    {
        string saves = Saves(Start.Load());
        // Two thumbnails and a text file for x, plus a y save that must survive x's deletion.
        foreach (string name in new[] { "x.txt", "x.jpg", "x.png", "y.txt" })
        {
            File.WriteAllText(Path.Combine(saves, name), "{}");
        }

        Game.game.saveGameController.DeleteSaveGame(new SaveGame("x"));
        // Deleting an id that has no files must not throw.
        Game.game.saveGameController.DeleteSaveGame(new SaveGame("gone"));

        Assert.Equal(new[] { "y.txt" }, Directory.GetFiles(saves).Select(Path.GetFileName));
    }

    // A draft whose knight has two controls, the second chosen, and whose editor camera was saved moved
    // opens with the second controls active and the camera where it was.
    [Fact]
    public void ADraftOpensWithItsChosenControlsAndItsEditorCamera()
    {
        string draft = Path.Combine(Saves(LoadWithDraft("play")), "play.txt");
        // Inserts a third-person controls entry ahead of the Birdview one, which moves Birdview to
        // index 1; activeControlsIndex 1 then has to select Birdview. If the exact text is not
        // found, Replace changes nothing and the asserts fail.
        string second = "[{\"assetName\": \"X_Controls_Joystick_Thirdperson\", \"slug\": \"x_controls_joystick_thirdperson\"}, {\"name\": \"Controls_Joystick_Birdview\"";
        File.WriteAllText(draft, File.ReadAllText(draft).Replace("[{\"name\": \"Controls_Joystick_Birdview\"", second).Replace("\"activeControlsIndex\": 0", "\"activeControlsIndex\": 1")
            .Replace("\"editorCameraPosition\": {\"x\": 0.0", "\"editorCameraPosition\": {\"x\": 5.0"));

        Run("tap Button_Build_New_Game", "frames 10", "tap " + Draft + "/Button_Edit", "frames 100");

        Assert.IsType<X_Controls_Joystick_Birdview>(Game.game.assets.GetAssetById(878855060).activeControls);
        // Two decimals are allowed because the saved camera x of 5 comes back through float
        // transforms.
        Assert.Equal(5f, Game.game.controls.cameras.editorCamera.transform.position.x, 2);
    }
}
