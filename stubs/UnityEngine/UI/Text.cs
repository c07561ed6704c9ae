// Stand-in for the engine's Text (UnityEngine.UI): the string, font size and colour hold their values; no
// font is drawn, so the preferred size is an estimate from the font size (half an em for a character,
// 1.15 em for a line).
using System;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        internal const float CharacterWidth = 0.5f;
        internal const float LineHeight = 1.15f;

        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        // The width of the longest line.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines())
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * m_FontSize * CharacterWidth;
            }
        }

        // The height of the lines, wrapped at the rect's width.
        internal float preferredHeight
        {
            get
            {
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 0;
                foreach (string line in Lines())
                {
                    float lineWidth = line.Length * m_FontSize * CharacterWidth;
                    lines += width > 0f && lineWidth > width ? Mathf.CeilToInt(lineWidth / width) : 1;
                }
                return lines * m_FontSize * LineHeight;
            }
        }

        string[] Lines()
        {
            return m_Text.Split('\n');
        }
    }
}
