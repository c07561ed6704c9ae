/*
 * Declares a toggle button that carries an icon image and a style value hidden from the inspector.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Talnovo.UI
{
    public class StyleButton : TalnovoToggle
    {
        public Image icon;

        [HideInInspector]
        public X_Style style;
    }
}
