// Stand-in for the engine's Texture, Texture2D and RenderTexture (UnityEngine): they hold their size and
// settings; a Texture2D holds its pixels (blank until set), encodes them as a real JPEG file and loads a
// PNG or JPEG file. Nothing is drawn, so what a camera renders and ReadPixels reads is blank.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        // A blank texture asset (the stand-in has no art) is as small as the engine's built-in white texture.
        internal const int BlankSize = 4;

        [SerializeField] internal int m_Width = BlankSize;
        [SerializeField] internal int m_Height = BlankSize;
        [SerializeField] FilterMode m_FilterMode = FilterMode.Bilinear;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        public FilterMode filterMode
        {
            get { return m_FilterMode; }
            set { m_FilterMode = value; }
        }
    }

    public class Texture2D : Texture
    {
        [SerializeField] internal TextureFormat format = TextureFormat.RGBA32;
        // Row by row from the bottom left, as the engine keeps them; null while the texture is blank.
        [NonSerialized] internal Color[] pixels;

        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            format = textureFormat;
        }

        internal Color[] Pixels
        {
            get { return pixels ?? (pixels = new Color[m_Width * m_Height]); }
        }

        // Copies a rectangle of the active render target (the screen when no RenderTexture is active)
        // into this texture at destX, destY. Nothing is drawn, so the pixels read are blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture target = RenderTexture.active;
            int sourceWidth = target != null ? target.width : Screen.width;
            int sourceHeight = target != null ? target.height : Screen.height;
            int x0 = Mathf.Max(0, (int)source.x);
            int y0 = Mathf.Max(0, (int)source.y);
            int x1 = Math.Min(sourceWidth, (int)(source.x + source.width));
            int y1 = Math.Min(sourceHeight, (int)(source.y + source.height));
            Color blank = format == TextureFormat.RGB24 ? Color.black : new Color(0f, 0f, 0f, 0f);
            Color[] p = Pixels;
            for (int y = y0; y < y1; y++)
            {
                int ty = destY + y - y0;
                for (int x = x0; x < x1; x++)
                {
                    int tx = destX + x - x0;
                    if (tx >= 0 && tx < m_Width && ty >= 0 && ty < m_Height)
                    {
                        p[ty * m_Width + tx] = blank;
                    }
                }
            }
        }

        // A baseline JPEG file of the pixels; JPEG has no alpha.
        public byte[] EncodeToJPG(int quality = 75)
        {
            return ImageFiles.EncodeJpg(m_Width, m_Height, pixels, quality);
        }

        // Reads a PNG or JPEG file: the texture takes the image's size and pixels. False if the data is no image.
        public bool LoadImage(byte[] data)
        {
            if (!ImageFiles.Decode(data, out int w, out int h, out Color[] decoded, out bool alpha))
            {
                return false;
            }
            m_Width = w;
            m_Height = h;
            pixels = decoded;
            format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        // A new render texture asset is 256 by 256 pixels in the engine.
        internal RenderTexture()
        {
            m_Width = 256;
            m_Height = 256;
        }

        // The render target that ReadPixels reads; null is the screen.
        public static RenderTexture active { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum FilterMode
    {
        Bilinear = 1,
        Trilinear = 2
    }
}
