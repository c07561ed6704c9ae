// Stand-in for the engine's RenderSettings (UnityEngine): the scene's fog, ambient light and skybox; they
// hold their values (the engine's defaults for a new scene) and nothing is drawn.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }

        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;

        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);

        public static float fogDensity { get; set; } = 0.01f;

        public static float fogStartDistance { get; set; } = 0f;

        public static float fogEndDistance { get; set; } = 300f;

        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);

        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);

        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);

        public static Material skybox { get; set; }
    }

    public enum FogMode
    {
        Linear = 1,
        ExponentialSquared = 3
    }
}
