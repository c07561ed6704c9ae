/*
 * Keyboard-and-mouse InputDevice. Each frame it polls a fixed set of keys, raising ButtonPressed
 * on the frame a key goes down and ButtonReleased on the frame it comes up, each tagged with the
 * matching GameButton; this class raises only those two events. Polling happens only while
 * ConditionHandler.CreatorKeys allows it, and the dialogue editor blocks that while it is open.
 * Axes map straight to named Unity Input Manager axes.
 */
using System;
using UnityEngine;
using Talnovo.Conditions;

namespace Talnovo.Input {
    public class KeyboardAndMouse : InputDevice {
        public static readonly KeyCode JUMP_KEY = KeyCode.Space;
        public static readonly KeyCode ATTACK_KEY = KeyCode.Mouse0;
        public static readonly KeyCode MOUNT_KEY = KeyCode.M;
        public static readonly KeyCode OPEN_PAUSE_MENU = KeyCode.Escape;
        
        private static readonly KeyCode CREATOR_CLONE_KEY = KeyCode.C;
        private static readonly KeyCode CREATOR_RANDOMIZE_KEY = KeyCode.V;
        /// <summary>
        /// Any one of these keys counts as CreatorDelete.
        /// </summary>
        private static  readonly KeyCode[] CREATOR_DELETE_KEYS = new[]   {
            KeyCode.X, KeyCode.Delete, KeyCode.Backspace
        };

        public static readonly KeyCode TAKE_SCREENSHOT = KeyCode.B;
        public static readonly KeyCode PUBLISH_SINGLEPLAYER = KeyCode.Alpha1;
        public static readonly KeyCode PUBLISH_MULTIPLAYER = KeyCode.Alpha2;
        
        public override event Action<GameButton> ButtonPressed;
        public override event Action<GameButton> ButtonReleased;

        /// <summary>
        /// Reads named axes from Unity's Input Manager, so their ranges and smoothing come from its
        /// settings; any other axis returns 0.
        /// </summary>
        public override float GetAxis(GameAxis axis)
        {
            switch (axis)
            {
                case GameAxis.LookHorizontal:
                    return UnityEngine.Input.GetAxis("Mouse X");
                case GameAxis.LookVertical:
                    return UnityEngine.Input.GetAxis("Mouse Y");
                case GameAxis.MoveHorizontal:
                    return UnityEngine.Input.GetAxis("Horizontal");
                case GameAxis.MoveVertical:
                    return UnityEngine.Input.GetAxis("Vertical");
                default:
                    return 0;
            }
        }

        private void Update()
        {
            // The gate covers every button, not just the creator ones: while CreatorKeys is
            // blocked, jump, attack, pause and the rest raise nothing either.
            if(ConditionHandler.CreatorKeys.IsAllowed())
            {
                CheckGameButton(GameButton.Jump, JUMP_KEY);
                CheckGameButton(GameButton.Attack, ATTACK_KEY);
                CheckGameButton(GameButton.Mount, MOUNT_KEY);
                CheckGameButton(GameButton.CreatorClone, CREATOR_CLONE_KEY);
                CheckGameButton(GameButton.CreatorRandomize, CREATOR_RANDOMIZE_KEY);
                CheckGameButton(GameButton.CreatorDelete, CREATOR_DELETE_KEYS);
                CheckGameButton(GameButton.OpenPauseMenu, OPEN_PAUSE_MENU);
                CheckGameButton(GameButton.TakeScreenshot, TAKE_SCREENSHOT);
                CheckGameButton(GameButton.PublishSingleplayer, PUBLISH_SINGLEPLAYER);
                CheckGameButton(GameButton.PublishMultiplayer, PUBLISH_MULTIPLAYER);
            }
        }

        /// <summary>
        /// Mouse bindings go through the mouse-button API with an index from 0 to 6, and other keys
        /// through key state; a press and a release in the same frame raise both events, press
        /// first.
        /// </summary>
        private void CheckGameButton(GameButton gameButton, KeyCode keyCode)
        {
            if(IsMouseButton(keyCode))
            {
                if (UnityEngine.Input.GetMouseButtonDown(GetMouseKeyIndex(keyCode))) ButtonPressed?.Invoke(gameButton);
                if (UnityEngine.Input.GetMouseButtonUp(GetMouseKeyIndex(keyCode))) ButtonReleased?.Invoke(gameButton);
            }
            else
            {
                if (UnityEngine.Input.GetKeyDown(keyCode)) ButtonPressed?.Invoke(gameButton);
                if (UnityEngine.Input.GetKeyUp(keyCode)) ButtonReleased?.Invoke(gameButton);
            }
        }

        /// <summary>
        /// Each key is checked on its own, from last to first, so pressing X and Delete in the same
        /// frame raises CreatorDelete twice, for Delete and then X, and releasing either key raises
        /// a release even while the other is still held.
        /// </summary>
        private void CheckGameButton(GameButton gameButton, KeyCode[] keyCodes)
        {
            for (int i = keyCodes.Length - 1; i >= 0; i--)
            {
                CheckGameButton(gameButton, keyCodes[i]);
            }
        }

        /// <summary>
        /// True only for Mouse0 to Mouse6.
        /// </summary>
        private bool IsMouseButton(KeyCode keyCode)
        {
            switch(keyCode)
            {
                case KeyCode.Mouse0:
                case KeyCode.Mouse1:
                case KeyCode.Mouse2:
                case KeyCode.Mouse3:
                case KeyCode.Mouse4:
                case KeyCode.Mouse5:
                case KeyCode.Mouse6:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps Mouse0 to Mouse6 onto button indices 0 to 6 and returns -1 for anything else;
        /// CheckGameButton never passes anything else, since it asks IsMouseButton first.
        /// </summary>
        private int GetMouseKeyIndex(KeyCode keyCode)
        {
            switch (keyCode)
            {
                case KeyCode.Mouse0:
                    return 0;
                case KeyCode.Mouse1:
                    return 1;
                case KeyCode.Mouse2:
                    return 2;
                case KeyCode.Mouse3:
                    return 3;
                case KeyCode.Mouse4:
                    return 4;
                case KeyCode.Mouse5:
                    return 5;
                case KeyCode.Mouse6:
                    return 6;
                default:
                    return -1;
            }
        }
    }
}
