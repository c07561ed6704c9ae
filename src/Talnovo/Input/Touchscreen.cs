using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.Input {
    /// <summary>
    /// Input from the on-screen buttons, which press and release the game's buttons here; no
    /// on-screen control sets an axis. A button held for LONG_PRESS_SECONDS also raises
    /// ButtonPressedLong, once per press.
    /// </summary>
    public class Touchscreen : InputDevice {
        private const float LONG_PRESS_SECONDS = 0.5f;

        private readonly Dictionary<GameButton, float> pressStartTimes = new Dictionary<GameButton, float>();
        private readonly List<GameButton> longPressed = new List<GameButton>();

        public override float GetAxis(GameAxis axis)
        {
            return 0;
        }

        /// <summary>
        /// A press of a button that is already down is ignored.
        /// </summary>
        public void PressButton(GameButton button)
        {
            if (pressStartTimes.ContainsKey(button)) return;

            pressStartTimes.Add(button, Time.realtimeSinceStartup);
            RaiseButtonPressed(button);
        }

        public void ReleaseButton(GameButton button)
        {
            if (!pressStartTimes.Remove(button)) return;

            longPressed.Remove(button);
            RaiseButtonReleased(button);
        }

        private void Update()
        {
            // Copied first, since a handler may release buttons.
            foreach (GameButton button in new List<GameButton>(pressStartTimes.Keys))
            {
                if (!pressStartTimes.TryGetValue(button, out float startTime) || longPressed.Contains(button)) continue;
                if (Time.realtimeSinceStartup - startTime < LONG_PRESS_SECONDS) continue;

                longPressed.Add(button);
                RaiseButtonPressedLong(button);
            }
        }
    }
}
