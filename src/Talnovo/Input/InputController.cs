/*
 * Gives game code one stable place to read buttons and axes and to subscribe to button events,
 * whatever device is in use. The active InputDevice component lives on this GameObject, and the
 * controller keeps its own list of handlers for each event. When Update sees input from the other
 * device, ChangeInputDevice detaches every handler from the old device and attaches it to the new
 * one. Initialization has to run before any Subscribe call, because those methods add handlers to
 * inputDevice directly.
 */
using System;
using System.Collections.Generic;
using Talnovo.ExtensionMethods;
using UnityEngine;
using JetBrains.Annotations;

namespace Talnovo.Input {
    public class InputController : MonoBehaviour {
        [SerializeField] private InputDevice inputDevice;

        /// <summary>
        /// The controller's own record of subscribers, used to move them between devices; 100 is
        /// only the starting capacity, not a limit.
        /// </summary>
        private readonly List<Action<GameButton>> buttonPressedInvocationList = new List<Action<GameButton>>(capacity: 100);
        private readonly List<Action<GameButton>> buttonPressedLongInvocationList = new List<Action<GameButton>>(capacity: 100);
        private readonly List<Action<GameButton>> buttonReleasedInvocationList = new List<Action<GameButton>>(capacity: 100);

        /// <summary>
        /// The touchscreen is the starting device. The keyboard is there from the start too, updated after
        /// this controller, so the key that switches to it also counts.
        /// </summary>
        public void Initialization() {
            gameObject.GetOrAddComponent<KeyboardAndMouse>();
            ChangeInputDevice<Touchscreen>();
        }

        /// <summary>
        /// The device last used is the active one: a key moves the handlers to the keyboard, a touch
        /// back to the touchscreen.
        /// </summary>
        private void Update()
        {
            // A key press wins over a touch in the same frame. Each check skips the switch when
            // that device is already active, so handlers move only on a real change.
            if (UnityEngine.Input.anyKeyDown && !(inputDevice is KeyboardAndMouse)) ChangeInputDevice<KeyboardAndMouse>();
            else if (UnityEngine.Input.touchCount > 0 && !(inputDevice is Touchscreen)) ChangeInputDevice<Touchscreen>();
        }

        /// <summary>
        /// Detaches the handlers from the active device and destroys that device component; the
        /// handler lists themselves are kept.
        /// </summary>
        private void OnDestroy()
        {
            ClearAllSubscriptions();
            Destroy(inputDevice);
        }

        public Type GetActiveInputDeviceType()
        {
            // Null when no device has been set yet.
            return inputDevice?.GetType();
        }

        public bool IsButtonDown(GameButton button)
        {
            // Both reads fall back to false or 0 when no device has been set yet.
            if (inputDevice == null) return false;
            return inputDevice.IsButtonDown(button);
        }

        public float GetAxis(GameAxis axis)
        {
            return (inputDevice != null) ? inputDevice.GetAxis(axis) : 0;
        }

        /// <summary>
        /// A delegate already in the list is ignored, so the same handler is never attached twice.
        /// Delegates compare equal when they have the same target and method, so a lambda created
        /// anew on each call counts as a different handler.
        /// </summary>
        public void SubscribeButtonPressed(Action<GameButton> subscription) {
            if (AddToInvocationList(buttonPressedInvocationList, subscription))
            {
                inputDevice.ButtonPressed += subscription;
            }
        }

        /// <summary>
        /// Only a handler that was subscribed is detached; removing an unknown one does nothing.
        /// </summary>
        public void UnsubscribeButtonPressed(Action<GameButton> subscription) {
            if (RemoveFromInvocationList(buttonPressedInvocationList, subscription))
            {
                inputDevice.ButtonPressed -= subscription;
            }
        }

        public void SubscribeButtonPressedLong(Action<GameButton> subscription) {
            if (AddToInvocationList(buttonPressedLongInvocationList, subscription))
            {
                inputDevice.ButtonPressedLong += subscription;
            }
        }

        public void UnsubscribeButtonPressedLong(Action<GameButton> subscription) {
            if (RemoveFromInvocationList(buttonPressedLongInvocationList, subscription))
            {
                inputDevice.ButtonPressedLong -= subscription;
            }
        }

        public void SubscribeButtonReleased(Action<GameButton> subscription) {
            if (AddToInvocationList(buttonReleasedInvocationList, subscription))
            {
                inputDevice.ButtonReleased += subscription;
            }
        }

        public void UnsubscribeButtonReleased(Action<GameButton> subscription) {
            if (RemoveFromInvocationList(buttonReleasedInvocationList, subscription))
            {
                inputDevice.ButtonReleased -= subscription;
            }
        }

        /// <summary>
        /// Returns whether the handler was new, which decides whether the caller also attaches it
        /// to the device.
        /// </summary>
        private bool AddToInvocationList(List<Action<GameButton>> invocationList, Action<GameButton> subscription)
        {
            if (invocationList.Contains(subscription)) return false;
            invocationList.Add(subscription);
            return true;
        }
        /// <summary>
        /// Removes the first match and reports whether one was found.
        /// </summary>
        private bool RemoveFromInvocationList(List<Action<GameButton>> invocationList, Action<GameButton> subscription)
        {
            int index = invocationList.IndexOf(subscription);
            if (index < 0) return false;
            invocationList.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Detaches every recorded handler from the current device but keeps the lists so the
        /// handlers can be attached again; does nothing when there is no device.
        /// </summary>
        private void ClearAllSubscriptions()
        {
            if (inputDevice == null) return;
            
            for (int i = buttonPressedInvocationList.Count - 1; i >= 0; i--)
            {
                inputDevice.ButtonPressed -= buttonPressedInvocationList[i];
            }

            for (int i = buttonPressedLongInvocationList.Count - 1; i >= 0; i--)
            {
                inputDevice.ButtonPressedLong -= buttonPressedLongInvocationList[i];
            }

            for (int i = buttonReleasedInvocationList.Count - 1; i >= 0; i--)
            {
                inputDevice.ButtonReleased -= buttonReleasedInvocationList[i];
            }
        }

        /// <summary>
        /// GetOrAddComponent reuses a device component already on this object, so switching back
        /// and forth adds no new components. Handlers are attached from last to first, so after a
        /// switch the device raises them in the reverse of subscription order: with A then B
        /// subscribed, the new device calls B before A.
        /// </summary>
        private void ChangeInputDevice<T>() where T : InputDevice
        {
            if (inputDevice != null)
            {
                ClearAllSubscriptions();
            }
            
            inputDevice = gameObject.GetOrAddComponent<T>();

            for (int i = buttonPressedInvocationList.Count - 1; i >= 0; i--)
            {
                if(inputDevice == null) continue;
                inputDevice.ButtonPressed += buttonPressedInvocationList[i];
            }

            for (int i = buttonPressedLongInvocationList.Count - 1; i >= 0; i--)
            {
                if (inputDevice == null) continue;
                inputDevice.ButtonPressedLong += buttonPressedLongInvocationList[i];
            }

            for (int i = buttonReleasedInvocationList.Count - 1; i >= 0; i--)
            {
                if (inputDevice == null) continue;
                inputDevice.ButtonReleased += buttonReleasedInvocationList[i];
            }
        }
    }
}
