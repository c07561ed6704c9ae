// Stand-in for the engine's immediate-mode GUI (UnityEngine): GUI, GUIUtility, GUIStyle, GUIStyleState and
// TextAnchor; styles hold their values, GUI.Label draws nothing, the copy buffer is this process's own.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class GUIStyle
    {
        readonly GUIStyleState normalState = new GUIStyleState();

        public GUIStyleState normal
        {
            get { return normalState; }
        }

        public int fontSize { get; set; }

        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperRight = 2,
        MiddleCenter = 4
    }
}
