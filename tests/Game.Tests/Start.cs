using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GameServerStandIn;
using Talnovo.Conditions;
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

// Starts the game as the Player does, as a new process would: a new server stand-in, a fresh (or given) data folder,
// no condition blocked, no offline room left by an earlier test, a store that answers unpaid, the main scene. The tests' shared
// steps: the Player's command lines, the starts that open a draft, the "Create New" template or the
// load-from-JSON town in the editor.
static class Start
{
    static GameServer server;

    public static string Load(int frames = 120, string data = null)
    {
        server?.Dispose();
        server = GameServer.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        data ??= Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        foreach (FieldInfo set in typeof(ConditionHandler).GetFields())
        {
            set.SetValue(null, new ConditionSet());
        }
        PlayerLoop.Reset();
        PhotonNetwork.offlineMode = false;
        StandInStore.answerPaid = false;
        MainScene.Register();
        SceneManager.LoadScene(MainScene.Name);
        Commands.Frames(frames);
        return data;
    }

    // Runs the Player's command lines.
    public static void Run(params string[] lines)
    {
        Commands commands = new Commands(TextWriter.Null);
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    public static bool Shown(string path)
    {
        return Commands.Find(path).activeInHierarchy;
    }

    // A new process's network: a client that never connected, servers with no rooms, no room chosen.
    public static void FreshNetwork()
    {
        PhotonNetwork.Reset();
        PhotonMatchmaking.currentRoomName = null;
    }

    // Starts the game with the save Data/NAME.json among the drafts; returns the data folder.
    public static string LoadWithDraft(string save, int frames = 120)
    {
        string data = Load(frames);
        File.Copy(Path.Combine(Folder(), "Data", save + ".json"), Path.Combine(data, "TalnovoSavegames", save + ".txt"));
        return data;
    }

    // Starts the game with the save among the drafts and opens it in the editor from the build tab.
    public static string OpenDraft(string save)
    {
        string data = LoadWithDraft(save);
        EditDraft();
        return data;
    }

    // Opens the draft in the editor with its edit button in the build tab.
    public static void EditDraft()
    {
        Run("tap Canvas/CreatorUI/Menu/Button_Build_New_Game", "frames 10", "tap Draft(Clone)/Button_Edit", "frames 100");
    }

    // Starts the game with a Photon client that was never connected (the offline room of an earlier test is
    // gone) and opens the editor on the "Create New" template, its build tutorial already done.
    public static string CreateNew()
    {
        PhotonNetwork.Reset();
        string data = Load();
        Run("tap Tutorial/PartOne/Button_Close", "call Tutorial TalnovoTutorial.CreateNewButtonDone", "tap Button_Build_New_Game", "tap CreateNew", "frames 30");
        return data;
    }

    // Starts the game and restores the town of the load-from-JSON button, which plays it, then the editor's
    // cancel (what the test play's stop button calls; a played game offers no control for it) turns to build
    // mode; returns the data folder.
    public static string TownInTheEditor()
    {
        string data = Load();
        Run("tap Button_Build_New_Game", "tap Canvas/CreatorUI/BuildView/LoadSavegameFromJSON/Button_Load", "frames 100", "call Canvas Gui.PressedEditorCancel", "frames 5");
        return data;
    }

    static string Folder([CallerFilePath] string source = "")
    {
        return Path.GetDirectoryName(source);
    }
}
