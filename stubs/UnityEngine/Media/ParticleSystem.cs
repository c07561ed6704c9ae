// Stand-in for the engine's ParticleSystem (UnityEngine): it holds its settings and whether it plays,
// and draws no particles. Play and Stop act on the child systems too, as the engine's do by default.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true))
            {
                system.playing = true;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true))
            {
                system.playing = false;
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return system.m_StartColor; }
                set { system.m_StartColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            [SerializeField] Color m_Color;

            internal MinMaxGradient(Color color)
            {
                m_Color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }

    public struct ParticleCollisionEvent
    {
    }
}
