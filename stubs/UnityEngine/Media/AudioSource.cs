// Stand-in for the engine's AudioSource, AudioClip and AudioListener (UnityEngine): they hold their
// settings and play no sound.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] AudioMixerGroup m_Output;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_SpatialBlend;
        [SerializeField] bool m_Spatialize;
        [SerializeField] float m_MinDistance = 1f;
        [SerializeField] float m_MaxDistance = 500f;
        [SerializeField] AudioRolloffMode m_RolloffMode = AudioRolloffMode.Logarithmic;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get { return m_Output; }
            set { m_Output = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float spatialBlend
        {
            get { return m_SpatialBlend; }
            set { m_SpatialBlend = Mathf.Clamp01(value); }
        }

        public bool spatialize
        {
            get { return m_Spatialize; }
            set { m_Spatialize = value; }
        }

        public float minDistance
        {
            get { return m_MinDistance; }
            set { m_MinDistance = value; }
        }

        public float maxDistance
        {
            get { return m_MaxDistance; }
            set { m_MaxDistance = value; }
        }

        public AudioRolloffMode rolloffMode
        {
            get { return m_RolloffMode; }
            set { m_RolloffMode = value; }
        }

        // Plays no sound: there is none here.
        public void Play()
        {
        }
    }

    public sealed class AudioClip : Object
    {
        // A blank clip holds no samples, so its length is 0 seconds.
        public float length { get; }

        // There is no sample data loaded to release.
        public bool UnloadAudioData()
        {
            // Always true in this stub, while Unity's result reports whether the clip's audio data
            // was unloaded.
            return true;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1
    }
}
