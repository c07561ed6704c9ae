// Stand-in for the engine's Application, SystemInfo and Screen (UnityEngine): the stand-in player on
// this machine. persistentDataPath is the folder that the setting GAME_DATA_PATH names.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Reports fixed values for the platform, language, device and display, keeps its data folder
    /// on this machine, and only logs or flags what the engine would act on.
    /// </summary>
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            // Only logs the URL, unlike the engine, which opens it in the system's browser.
            Debug.Log("OpenURL " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
        }

        public static void Quit()
        {
            PlayerLoop.quit = true;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        tvOS = 31
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in player"; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName; }
        }

        public static string graphicsDeviceName
        {
            get { return "none"; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "none"; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "none"; }
        }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        internal int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    // The display is 1920 x 1080; a set resolution is the player's new size (a new process starts at the
    // display's).
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; } = true;
        public static float dpi { get; } = 96f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen argument is ignored here, unlike the engine, which switches the
            // player to or from fullscreen.
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
        }

        public static Resolution[] resolutions
        {
            get { return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, currentResolution }; }
        }
    }
}
