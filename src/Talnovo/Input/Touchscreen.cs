using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.Input {
    /// <summary>
    /// Input from the on-screen controls (such as TankMobileUI): they press and release buttons and
    /// set axes here. A button held for LONG_PRESS_SECONDS also raises ButtonPressedLong, once per
    /// press.
    /// </summary>
    public class Touchscreen : InputDevice {
        private const float LONG_PRESS_SECONDS = 0.5f;

        private readonly Dictionary<GameAxis, float> axes = new Dictionary<GameAxis, float>();
        private readonly Dictionary<GameButton, float> pressStartTimes = new Dictionary<GameButton, float>();
        private readonly List<GameButton> longPressed = new List<GameButton>();

        public override float GetAxis(GameAxis axis)
        {
            return axes.TryGetValue(axis, out float value) ? value : 0;
        }

        public void SetAxis(GameAxis axis, float value)
        {
            axes[axis] = Mathf.Clamp(value, -1f, 1f);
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
