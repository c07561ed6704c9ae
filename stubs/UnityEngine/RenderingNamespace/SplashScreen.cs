// Stand-in for the engine's SplashScreen (UnityEngine.Rendering): the stand-in player shows no splash
// screen, so it has always finished.
namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        public static bool isFinished
        {
            get { return true; }
        }
    }
}
