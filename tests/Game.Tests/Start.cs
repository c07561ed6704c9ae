using System;
using System.IO;
using System.Reflection;
using GameServerStandIn;
using Talnovo.Conditions;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the game as the Player does, as a new process would: a new server stand-in, a fresh data folder,
// no condition blocked and no offline room left by an earlier test, the main scene.
static class Start
{
    static GameServer server;

    public static string Load(int frames = 120)
    {
        server?.Dispose();
        server = GameServer.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        foreach (FieldInfo set in typeof(ConditionHandler).GetFields())
        {
            set.SetValue(null, new ConditionSet());
        }
        PlayerLoop.Reset();
        PhotonNetwork.offlineMode = false;
        MainScene.Register();
        SceneManager.LoadScene(MainScene.Name);
        Commands.Frames(frames);
        return data;
    }
}
