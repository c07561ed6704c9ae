// Stand-in for the engine's Material and Shader (UnityEngine): a material holds its shader and its named
// colour, float and texture properties (with each texture's offset and scale); nothing is drawn. Shader.Find gives the shader of that name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        const string MainColor = "_Color";
        const string MainTexture = "_MainTex";

        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        Shader currentShader;

        // A blank material: what the stand-in has where the game's art would have one.
        internal Material()
        {
        }

        internal Material(Material source)
        {
            currentShader = source.currentShader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            name = source.name;
        }

        public Shader shader
        {
            get { return currentShader ?? (currentShader = Shader.Find("Standard")); }
            set { currentShader = value; }
        }

        public Color color
        {
            get { return colors.TryGetValue(MainColor, out Color c) ? c : Color.white; }
            set { colors[MainColor] = value; }
        }

        public Texture mainTexture
        {
            get { return textures.TryGetValue(MainTexture, out Texture t) ? t : null; }
            set { textures[MainTexture] = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return offsets.TryGetValue(MainTexture, out Vector2 o) ? o : Vector2.zero; }
            set { offsets[MainTexture] = value; }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            scales[name] = value;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        public static Shader Find(string name)
        {
            // Any name gives a shader, made and kept on first use; the engine's Shader.Find gives
            // null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }
}
