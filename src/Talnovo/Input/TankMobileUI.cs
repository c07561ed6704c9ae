using UnityEngine;

namespace Talnovo.Input {
    /// <summary>
    /// On-screen tank controls; X_Tank hands them the touchscreen input device, where
    /// X_Controls_Tank reads the input like any other.
    /// </summary>
    public class TankMobileUI : MonoBehaviour {
        private Touchscreen touchscreen;

        public void Initialization(Touchscreen touchscreen)
        {
            this.touchscreen = touchscreen;
        }
    }
}
