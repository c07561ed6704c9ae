using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Start;

// The screenshots from the start: the editor's test play, its periodic shots and the B key's manual one.
public class ScreenshotTests : IDisposable
{
    // Offline mode and the paused time are the network's and the engine's, not the scene's.
    public void Dispose()
    {
        PhotonNetwork.offlineMode = false;
        Time.timeScale = 1f;
    }

    [Fact]
    public void TheTestPlayAndTheBKeyWriteScreenshotsOfTheScene()
    {
        string saves = Path.Combine(TownInTheEditor(), "TalnovoSavegames");
        Run("tap EditorPlayButton", "wait 4");
        Assert.Empty(Directory.GetFiles(saves, "*_0.jpg"));

        Run("key B", "frames 2");

        string[] shots = Directory.GetFiles(saves, "screen_town-from-json_1024x1024_*.jpg").Select(f => f.Substring(f.LastIndexOf('_'))).OrderBy(f => f).ToArray();
        Assert.Equal(new[] { "_0.jpg", "_1.jpg", "_2.jpg", "_3.jpg" }, shots);
        byte[] manual = File.ReadAllBytes(Path.Combine(saves, "screen_town-from-json_1024x1024_0.jpg"));
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, manual.Take(2));
    }
}
