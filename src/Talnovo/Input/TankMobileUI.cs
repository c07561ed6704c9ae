using UnityEngine;

namespace Talnovo.Input {
    /// <summary>
    /// On-screen tank controls. The fire and dismount buttons and the drive and look sticks call
    /// these methods from their events; they are handed on to the touchscreen input device, where
    /// X_Controls_Tank reads them like any other input.
    /// </summary>
    public class TankMobileUI : MonoBehaviour {
        private Touchscreen touchscreen;

        public void Initialization(Touchscreen touchscreen)
        {
            this.touchscreen = touchscreen;
        }

        public void PressedFireButton() { touchscreen.PressButton(GameButton.Attack); }
        public void ReleasedFireButton() { touchscreen.ReleaseButton(GameButton.Attack); }
        public void PressedDismountButton() { touchscreen.PressButton(GameButton.Mount); }
        public void ReleasedDismountButton() { touchscreen.ReleaseButton(GameButton.Mount); }

        public void SetDriveHorizontal(float value) { touchscreen.SetAxis(GameAxis.MoveHorizontal, value); }
        public void SetDriveVertical(float value) { touchscreen.SetAxis(GameAxis.MoveVertical, value); }
        public void SetLookHorizontal(float value) { touchscreen.SetAxis(GameAxis.LookHorizontal, value); }
        public void SetLookVertical(float value) { touchscreen.SetAxis(GameAxis.LookVertical, value); }
    }
}
