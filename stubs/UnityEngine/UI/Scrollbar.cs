// Stand-in for the engine's Scrollbar (UnityEngine.UI): the value (0 to 1) holds the scrolled position.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
