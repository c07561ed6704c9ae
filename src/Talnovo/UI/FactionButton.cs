/*
 * Toggle that holds a Fraction value and a colorField image.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talnovo.UI {
    public class FactionButton : TalnovoToggle {
        MenuTeam menuTeam;
        public Fraction Fraction;
        public Image colorField;
    }
}
