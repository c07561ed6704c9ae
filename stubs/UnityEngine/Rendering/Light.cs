// Stand-in for the engine's Light (UnityEngine): it holds its colour, intensity and shadow type and lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] LightShadows m_Shadows = LightShadows.None;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public float intensity
        {
            get { return m_Intensity; }
            set { m_Intensity = value; }
        }

        public LightShadows shadows
        {
            get { return m_Shadows; }
            set { m_Shadows = value; }
        }
    }

    public enum LightShadows
    {
        None = 0,
        Soft = 2
    }
}
