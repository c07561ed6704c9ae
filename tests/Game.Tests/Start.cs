using System;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the game as the Player does: the server stand-in, a fresh data folder, the main scene.
static class Start
{
    static GameServer server;

    public static string Load(int frames = 120)
    {
        if (server == null)
        {
            server = GameServer.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        PlayerLoop.Reset();
        MainScene.Register();
        SceneManager.LoadScene(MainScene.Name);
        Commands.Frames(frames);
        return data;
    }
}
