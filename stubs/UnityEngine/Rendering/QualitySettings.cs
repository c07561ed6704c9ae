// Stand-in for the engine's QualitySettings (UnityEngine): the settings hold their values; nothing is drawn.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        public static float resolutionScalingFixedDPIFactor { get; set; } = 1f;
    }

    public enum ShadowQuality
    {
        Disable = 0,
        HardOnly = 1,
        All = 2
    }
}
