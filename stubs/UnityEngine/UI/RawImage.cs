// Stand-in for the engine's RawImage (UnityEngine.UI): the texture and colour hold their values; nothing is
// drawn.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
