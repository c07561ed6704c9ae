// Stand-in for the engine's Graphics (UnityEngine): drawing calls that draw nothing.
namespace UnityEngine
{
    public static class Graphics
    {
        // Copies source into dest through a material pass; nothing is drawn, so dest stays blank.
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }
}
