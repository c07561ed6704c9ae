// Stand-in for the post-processing stack v1's profile (UnityEngine.PostProcessing): the effects' settings
// asset; each effect holds whether it is on, and nothing is drawn.
using System;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// The profile owns five effect models, each starting off; unlike the real stack, none of them
    /// carries a settings block beyond that switch.
    /// </summary>
    public class PostProcessingProfile : Object
    {
        public AmbientOcclusionModel ambientOcclusion = new AmbientOcclusionModel();
        public MotionBlurModel motionBlur = new MotionBlurModel();
        public VignetteModel vignette = new VignetteModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
        public BloomModel bloom = new BloomModel();
    }

    [Serializable]
    public abstract class PostProcessingModel
    {
        [SerializeField] bool m_Enabled;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    [Serializable]
    public class AmbientOcclusionModel : PostProcessingModel
    {
    }

    [Serializable]
    public class MotionBlurModel : PostProcessingModel
    {
    }

    [Serializable]
    public class VignetteModel : PostProcessingModel
    {
    }

    [Serializable]
    public class ColorGradingModel : PostProcessingModel
    {
    }

    [Serializable]
    public class BloomModel : PostProcessingModel
    {
    }
}
