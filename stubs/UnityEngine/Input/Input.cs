// Stand-in for the engine's Input (UnityEngine): keys, mouse buttons, the pointer and touches as the start's
// commands set them; what is pressed, held and released is taken at the start of each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        // The engine's default input manager: the mouse axes read the pointer's movement at this sensitivity.
        const float MouseSensitivity = 0.1f;

        // What the start has set since the last frame began.
        static readonly HashSet<KeyCode> setHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedSince = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releasedSince = new HashSet<KeyCode>();
        static readonly List<Finger> fingers = new List<Finger>();

        // What this frame reads.
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Vector2 pointer;
        static Vector2 pointerDelta;
        static Touch[] frameTouches = new Touch[0];

        sealed class Finger
        {
            internal int id;
            internal Vector2 position;
            internal bool down;
            internal bool pressed;
            internal Touch? touch;
        }

        static Input()
        {
            PlayerLoop.beginFrame += BeginFrame;
        }

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static int touchCount
        {
            get { return frameTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])frameTouches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= frameTouches.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return frameTouches[index];
        }

        // A key or mouse button went down this frame.
        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(ToKeyCode(name));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(ToKeyCode(name));
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(ToKeyCode(name));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(MouseKey(button));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(MouseKey(button));
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(MouseKey(button));
        }

        // The axes of the engine's default input manager, without smoothing.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Button(KeyCode.RightArrow, KeyCode.D) - Button(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical":
                    return Button(KeyCode.UpArrow, KeyCode.W) - Button(KeyCode.DownArrow, KeyCode.S);
                case "Mouse X":
                    // The axis is the change of the pointer position between frames, and it
                    // ignores Cursor.lockState. In the engine it reads the device's own movement,
                    // which goes on while the cursor is locked.
                    return pointerDelta.x * MouseSensitivity;
                case "Mouse Y":
                    return pointerDelta.y * MouseSensitivity;
                case "Mouse ScrollWheel":
                    // No command of the start turns the wheel.
                    return 0f;
                default:
                    throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            }
        }

        // Holds a key (or, as KeyCode.Mouse0 to Mouse6, a mouse button) down or lets it go from the next frame on.
        internal static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown)
            {
                if (setHeld.Add(key))
                {
                    pressedSince.Add(key);
                }
            }
            else if (setHeld.Remove(key))
            {
                releasedSince.Add(key);
            }
        }

        // Puts a finger down on a screen point, moves it there, or lifts it: the next frames see the touch
        // Began, then Moved or Stationary, then Ended. As in the engine, the first touch also works the mouse,
        // whose pointer stays where the finger lifted.
        internal static void SetTouch(int fingerId, Vector2 position, bool isDown)
        {
            Finger finger = fingers.FirstOrDefault(f => f.id == fingerId);
            if (finger == null)
            {
                finger = new Finger { id = fingerId };
                fingers.Add(finger);
            }
            finger.position = position;
            finger.pressed |= isDown && !finger.down;
            finger.down = isDown;
        }

        static void BeginFrame()
        {
            HashSet<KeyCode> before = held;
            held = new HashSet<KeyCode>(setHeld);
            down.Clear();
            up.Clear();
            down.UnionWith(pressedSince);
            up.UnionWith(releasedSince);
            pressedSince.Clear();
            releasedSince.Clear();
            Vector2 position = pointer;
            UpdateTouches();
            if (frameTouches.Length > 0)
            {
                position = frameTouches[0].position;
                if (frameTouches[0].phase != TouchPhase.Ended && frameTouches[0].phase != TouchPhase.Canceled)
                {
                    held.Add(KeyCode.Mouse0);
                }
            }
            foreach (KeyCode key in held)
            {
                if (!before.Contains(key))
                {
                    down.Add(key);
                }
            }
            foreach (KeyCode key in before)
            {
                if (!held.Contains(key))
                {
                    up.Add(key);
                }
            }
            pointerDelta = position - pointer;
            pointer = position;
        }

        static void UpdateTouches()
        {
            List<Touch> list = new List<Touch>();
            foreach (Finger finger in fingers.ToArray())
            {
                Touch? last = finger.touch;
                // No touch here ever reaches the Canceled phase, which the engine gives when the
                // system stops tracking a touch.
                bool active = last.HasValue && last.Value.phase != TouchPhase.Ended && last.Value.phase != TouchPhase.Canceled;
                TouchPhase phase;
                if (!active && (finger.down || finger.pressed))
                {
                    phase = TouchPhase.Began;
                }
                else if (active && finger.down)
                {
                    phase = finger.position != last.Value.position ? TouchPhase.Moved : TouchPhase.Stationary;
                }
                else if (active)
                {
                    phase = TouchPhase.Ended;
                }
                else
                {
                    fingers.Remove(finger);
                    continue;
                }
                Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : finger.position - last.Value.position;
                finger.pressed = false;
                finger.touch = new Touch(finger.id, finger.position, delta, phase);
                list.Add(finger.touch.Value);
            }
            frameTouches = list.ToArray();
        }

        static float Button(KeyCode key, KeyCode alternative)
        {
            return GetKey(key) || GetKey(alternative) ? 1f : 0f;
        }

        static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6)
            {
                throw new ArgumentException("Invalid mouse button index.");
            }
            return KeyCode.Mouse0 + button;
        }

        // The engine's names of keys: "a", "1", "space", "left ctrl", "up", "mouse 0", ...
        static KeyCode ToKeyCode(string name)
        {
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {
                if (KeyName(key) == name)
                {
                    return key;
                }
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        static string KeyName(KeyCode key)
        {
            int code = (int)key;
            if (code >= '0' && code <= '9' || code >= 'a' && code <= 'z')
            {
                return ((char)code).ToString();
            }
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6)
            {
                return "mouse " + (key - KeyCode.Mouse0);
            }
            switch (key)
            {
                case KeyCode.UpArrow:
                    return "up";
                case KeyCode.DownArrow:
                    return "down";
                case KeyCode.LeftArrow:
                    return "left";
                case KeyCode.RightArrow:
                    return "right";
                case KeyCode.LeftShift:
                    return "left shift";
                case KeyCode.LeftControl:
                    return "left ctrl";
                case KeyCode.LeftAlt:
                    return "left alt";
                case KeyCode.LeftCommand:
                    return "left cmd";
                default:
                    return key.ToString().ToLowerInvariant();
            }
        }
    }
}
