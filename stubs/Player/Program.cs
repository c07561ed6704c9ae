// The start: does the engine player's part. It starts the game's server stand-in (unless the setting
// GAME_SERVER_URL names one), loads the main scene through the stand-in engine and runs its loop, taking
// one command a line from standard input (or from the file named as its argument) and printing the log.
using System;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        GameServer server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            server = GameServer.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }
        Console.WriteLine("[Player] server " + Environment.GetEnvironmentVariable("GAME_SERVER_URL") + ", data " + Application.persistentDataPath);
        MainScene.Register();
        SceneManager.LoadScene(MainScene.Name);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Commands commands = new Commands(Console.Out);
        string line;
        while (!PlayerLoop.quit && (line = input.ReadLine()) != null)
        {
            if (!commands.Run(line))
            {
                break;
            }
        }
        server?.Dispose();
        return 0;
    }
}
