// Stand-in for the engine's Sprite (UnityEngine): a rectangle of a texture with a pivot; it holds its values.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect;
        [SerializeField] Vector2 m_Pivot;
        [SerializeField] float m_PixelsToUnits;

        // A blank sprite asset (the stand-in has no art): all of a blank texture.
        internal Sprite()
            : this(new Texture2D(Texture.BlankSize, Texture.BlankSize), new Rect(0f, 0f, Texture.BlankSize, Texture.BlankSize), new Vector2(0.5f, 0.5f), 100f)
        {
        }

        Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            m_Texture = texture;
            m_Rect = rect;
            m_Pivot = pivot;
            m_PixelsToUnits = pixelsPerUnit;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite(texture, rect, pivot, pixelsPerUnit);
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }
    }
}
