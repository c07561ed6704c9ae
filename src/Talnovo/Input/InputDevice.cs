using System;
using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.Input {
    /// <summary>
    /// Source of the game's buttons and axes. InputController keeps one device and moves its
    /// handlers to another when the device changes.
    /// </summary>
    public abstract class InputDevice : MonoBehaviour {
        public virtual event Action<GameButton> ButtonPressed;
        public virtual event Action<GameButton> ButtonPressedLong;
        public virtual event Action<GameButton> ButtonReleased;

        private readonly HashSet<GameButton> buttonsDown = new HashSet<GameButton>();

        /// <summary>
        /// Follows the device's own events, so a button counts as down from its press to its release
        /// whatever the device.
        /// </summary>
        protected virtual void Awake()
        {
            ButtonPressed += button => buttonsDown.Add(button);
            ButtonReleased += button => buttonsDown.Remove(button);
        }

        public abstract float GetAxis(GameAxis axis);

        public bool IsButtonDown(GameButton button)
        {
            return buttonsDown.Contains(button);
        }

        protected void RaiseButtonPressed(GameButton button)
        {
            ButtonPressed?.Invoke(button);
        }

        protected void RaiseButtonPressedLong(GameButton button)
        {
            ButtonPressedLong?.Invoke(button);
        }

        protected void RaiseButtonReleased(GameButton button)
        {
            ButtonReleased?.Invoke(button);
        }
    }
}
