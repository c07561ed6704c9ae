// Stand-in for the engine's Time (UnityEngine): each frame of the stand-in player is one fixed step.
namespace UnityEngine
{
    /// <summary>
    /// Time moves only through Advance's fixed steps, so realtimeSinceStartup counts steps, unlike
    /// Unity's wall clock.
    /// </summary>
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }

        public static float smoothDeltaTime
        {
            get { return deltaTime; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Mathf.Max(0f, value); }
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void LevelLoaded()
        {
            timeSinceLevelLoad = 0f;
        }
    }
}
