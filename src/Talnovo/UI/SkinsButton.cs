/*
 * Toggle that carries a Skin and can tint its image to a color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class SkinsButton : TalnovoToggle
    {
        [SerializeField]
        private Image image;
        public Skin skin;

        public void SetColor(Color color)
        {
            image.color = color;
        }
    }
}
