// Stand-in for the engine's ScreenCapture (UnityEngine): a screenshot is a real PNG file of the screen's
// size times superSize; nothing is drawn, so the picture is blank. A relative file name is taken in
// Application.persistentDataPath, as the engine does on the phones the game is made for.
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = superSize < 1 ? 1 : superSize;
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            using (FileStream file = File.Create(path))
            {
                ImageFiles.WritePng(file, Screen.width * scale, Screen.height * scale);
            }
        }
    }
}
