// The start's commands: what the engine player and its user would do to the running scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class Commands
{
    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    // Runs one command line; false after quit.
    public bool Run(string line)
    {
        // Words are split at spaces; a word in double quotes may hold spaces ("Main Camera").
        string[] words = System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"([^\"]*)\"|\\S+").Cast<System.Text.RegularExpressions.Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        output.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "wait":
                    Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / PlayerLoop.FrameStep));
                    break;
                case "call":
                    object result = Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                    if (result is object[] items)
                    {
                        output.WriteLine("= [" + string.Join(", ", items.Select(Show)) + "]");
                    }
                    else if (result != null && !(result is System.Collections.IEnumerator))
                    {
                        output.WriteLine("= " + Show(result));
                    }
                    break;
                // The pointer's events and the rest of the frame they came in.
                case "tap":
                    EventSystem.Tap(Find(words[1]));
                    Frames(1);
                    break;
                // A long press: the pointer stays down on the object for that time.
                case "hold":
                    EventSystem.Hold(Find(words[1]), (int)Math.Ceiling(float.Parse(words[2], CultureInfo.InvariantCulture) / PlayerLoop.FrameStep));
                    Frames(1);
                    break;
                case "drag":
                    EventSystem.Drag(Find(words[1]), new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture)));
                    Frames(1);
                    break;
                // A finger on the screen at a point (the scene, where no UI is there): a tap, or a swipe
                // from one point to another over some frames.
                case "touch":
                    Touch(Point(words, 1), Point(words, 1), 0);
                    break;
                case "swipe":
                    Touch(Point(words, 1), Point(words, 3), words.Length > 5 ? int.Parse(words[5]) : 10);
                    break;
                // The same finger in parts, so that other commands can come between.
                case "press":
                    Press(Point(words, 1));
                    break;
                case "move":
                    Move(Point(words, 1), words.Length > 3 ? int.Parse(words[3]) : 10);
                    break;
                case "release":
                    Release();
                    break;
                // Two fingers' move, pinch (a scale ratio) and twist (degrees), fed to the scene's
                // transform gestures for some frames.
                case "gesture":
                    Gesture(Point(words, 1), float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture), words.Length > 5 ? int.Parse(words[5]) : 1);
                    break;
                case "key":
                    Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words.Length > 2 ? int.Parse(words[2]) : 1);
                    break;
                case "type":
                    EventSystem.Type(Find(words[1]), string.Join(" ", words.Skip(2)));
                    Frames(1);
                    break;
                // The system opening the app by a link: the deep link plugin's native side sends it to the
                // object named UnityDeeplinks (UnitySendMessage to its onDeeplink).
                case "deeplink":
                    PlayerLoop.SendMessage(Find("UnityDeeplinks"), "onDeeplink", words[1]);
                    Frames(1);
                    break;
                // Another player's client joins this client's room: the servers add the player and tell
                // the clients in the room, or refuse it a full or closed room, as they refuse JoinRoom.
                case "guest":
                    object[] refused = PhotonServer.Refusal(PhotonNetwork.room);
                    if (refused != null)
                    {
                        output.WriteLine("[Player] the servers refuse the guest: " + refused[1]);
                        break;
                    }
                    PhotonPlayer guest = new PhotonPlayer();
                    PhotonNetwork.room.Add(guest);
                    PhotonNetwork.SendMonoMessage("OnPhotonPlayerConnected", guest);
                    Frames(1);
                    break;
                // The client's room as the Photon servers hold it.
                case "room":
                    Room room = PhotonNetwork.room;
                    output.WriteLine(room == null ? "no room" : room.Name + ": " + room.PlayerCount + " of " + room.MaxPlayers + " players, open " + room.IsOpen + ", "
                        + string.Join(", ", room.CustomProperties.Keys.Cast<object>().Select(k => k + " = " + Show(room.CustomProperties[k]))));
                    break;
                case "screen":
                    output.Write(ScreenText());
                    break;
                case "print":
                    output.Write(Print(Find(words[1])));
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("[Player] unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
        {
            output.WriteLine("[Player] " + e.Message);
        }
        return true;
    }

    // Runs frames; the web requests sent in a frame have their answers before the next one (the server is
    // on this machine), so runs repeat exactly.
    public static void Frames(int count)
    {
        for (int i = 0; i < count && !PlayerLoop.quit; i++)
        {
            PlayerLoop.Frame();
            UnityEngine.Networking.WebTransport.WaitForPending(10000);
        }
    }

    static Vector2 Point(string[] words, int at)
    {
        return new Vector2(float.Parse(words[at], CultureInfo.InvariantCulture), float.Parse(words[at + 1], CultureInfo.InvariantCulture));
    }

    static Vector2 finger;

    // The frames a finger stays down on a tap.
    const int TapFrames = 2;

    // The first finger down at a screen point, held a moment (a tap) or moved to another in steps of a frame
    // and resting there a moment (as at the end of a drag), lifted.
    static void Touch(Vector2 from, Vector2 to, int steps)
    {
        Press(from);
        if (steps > 0)
        {
            Move(to, steps);
            Frames(EventSystem.RestFrames);
        }
        else
        {
            Frames(TapFrames);
        }
        Release();
    }

    // The first finger down at a screen point (the pointer is over the UI only where a raycast target is
    // there, which gets the pointer's enter event), and a frame.
    static void Press(Vector2 at)
    {
        EventSystem.pointerOverUI = EventSystem.RaycastUI(at) != null;
        finger = at;
        Input.SetTouch(0, at, true);
        EventSystem.Hover(at);
        Frames(1);
    }

    // The finger held down moves to a screen point in steps of a frame (entering and leaving the UI under it).
    static void Move(Vector2 to, int steps)
    {
        Vector2 from = finger;
        for (int i = 1; i <= steps; i++)
        {
            finger = Vector2.Lerp(from, to, i / (float)steps);
            Input.SetTouch(0, finger, true);
            EventSystem.Hover(finger);
            Frames(1);
        }
    }

    // The finger lifts: a frame that sees the touch end, one more when the engine no longer lists it.
    static void Release()
    {
        Input.SetTouch(0, finger, false);
        EventSystem.Hover(null);
        Frames(2);
    }

    // One transform of the scene's active two-finger gestures a frame, for some frames.
    static void Gesture(Vector2 move, float scale, float rotation, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            foreach (TouchScript.Gestures.ScreenTransformGesture gesture in UnityEngine.Object.FindObjectsOfType<TouchScript.Gestures.ScreenTransformGesture>())
            {
                gesture.RaiseTransformed(move, scale, rotation);
            }
            Frames(1);
        }
    }

    // Holds a key down for some frames, lets it go and runs one more frame.
    static void Key(KeyCode key, int frames)
    {
        Input.SetKey(key, true);
        Frames(frames);
        Input.SetKey(key, false);
        Frames(1);
    }

    // The renderer's part, as text: under each active root canvas, the objects a user sees or touches (a
    // text, a button, an input field, a dropdown with its options, an image that takes the pointer),
    // indented by depth, with their path; hidden ones (inactive, a disabled canvas, a canvas group at
    // alpha 0) are left out. Then the scene's objects (the roots not on a canvas and the placed assets)
    // with their positions.
    static string ScreenText()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in PlayerLoop.Roots().Where(r => r.activeSelf && r.GetComponent<Canvas>() != null))
        {
            if (Visible(root))
            {
                text.AppendLine(root.name);
                ScreenWalk(root.transform, root.name, 1, text);
            }
        }
        text.AppendLine("scene");
        foreach (GameObject root in PlayerLoop.Roots().Where(r => r.activeSelf && r.GetComponent<Canvas>() == null && !(r.transform is RectTransform)))
        {
            text.AppendLine("  " + root.name + " " + Show(root.transform.position));
        }
        foreach (X_Asset asset in UnityEngine.Object.FindObjectsOfType<X_Asset>())
        {
            text.AppendLine("  " + PathOf(asset.gameObject) + " " + Show(asset.transform.position));
        }
        return text.ToString();
    }

    static bool Visible(GameObject go)
    {
        return go.activeSelf && go.GetComponents<Canvas>().All(c => c.enabled) && go.GetComponents<CanvasGroup>().All(g => !g.enabled || g.alpha > 0f);
    }

    static void ScreenWalk(Transform parent, string path, int depth, StringBuilder text)
    {
        foreach (Transform child in parent.Cast<Transform>().ToArray())
        {
            GameObject go = child.gameObject;
            if (!Visible(go))
            {
                continue;
            }
            string childPath = path + "/" + go.name;
            string what = Seen(go);
            if (what != null)
            {
                text.AppendLine(new string(' ', depth * 2) + childPath + what);
            }
            ScreenWalk(child, childPath, depth + 1, text);
        }
    }

    // What a user sees of the object, or null for nothing worth listing.
    static string Seen(GameObject go)
    {
        string what = "";
        Button button = go.GetComponent<Button>();
        InputField field = go.GetComponent<InputField>();
        Text label = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        if (button != null && button.enabled)
        {
            what += button.interactable ? " [button]" : " [button, not interactable]";
        }
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null && dropdown.enabled)
        {
            what += " [dropdown " + string.Join(", ", dropdown.optionTexts.Select(o => "\"" + o + "\"")) + "]";
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.enabled)
        {
            what += toggle.isOn ? " [toggle on]" : " [toggle off]";
        }
        if (field != null && field.enabled)
        {
            what += " [input \"" + field.text + "\"]";
        }
        else if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
        {
            what += " \"" + label.text.Replace("\n", "\\n") + "\"";
        }
        if (what == "" && image != null && image.enabled && image.raycastTarget)
        {
            what = " [image]";
        }
        return what == "" ? null : what;
    }

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            path = t.gameObject.name + "/" + path;
        }
        return path;
    }

    static string Show(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
    }

    // An object by hierarchy path from a root (Canvas/Gui/...), an active one where several share the path
    // (a list's items), else the first object of that name; PATH#N is the Nth active object of that name
    // (from 1), for lists of like objects.
    public static GameObject Find(string path)
    {
        int hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int nth))
        {
            string like = path.Substring(0, hash).Split('/').Last();
            return PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject)
                .Where(g => g.name == like && g.activeInHierarchy).Skip(nth - 1).FirstOrDefault() ?? throw new ArgumentException("no object " + path);
        }
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject root in PlayerLoop.Roots().Where(g => g.name == parts[0]))
        {
            IEnumerable<Transform> found = new[] { root.transform };
            foreach (string part in parts.Skip(1))
            {
                found = found.SelectMany(t => t.Cast<Transform>()).Where(t => t.name == part).ToArray();
            }
            Transform first = found.OrderBy(t => t.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
            if (first != null)
            {
                return first.gameObject;
            }
        }
        string name = path.Split('/').Last();
        GameObject any = PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
            .Select(t => t.gameObject)
            .OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .FirstOrDefault(g => g.name == name);
        return any ?? throw new ArgumentException("no object " + path);
    }

    // What a scene's inspector-wired event calls: Component.Method with the arguments given.
    static object Call(GameObject target, string componentAndMethod, string[] args)
    {
        string[] parts = componentAndMethod.Split('.');
        Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0])
            ?? throw new ArgumentException(target.name + " has no " + parts[0]);
        MethodInfo method = component.GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
            ?? throw new ArgumentException(parts[0] + " has no method " + parts[1] + " taking " + args.Length + " arguments");
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result;
        try
        {
            result = method.Invoke(method.IsStatic ? null : component, values);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            return null;
        }
        if (result is System.Collections.IEnumerator routine && component is MonoBehaviour behaviour)
        {
            behaviour.StartCoroutine(routine);
        }
        return result;
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, text, true);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            GameObject go = Find(text);
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // One object's transform and its components' public fields.
    static string Print(GameObject go)
    {
        StringBuilder text = new StringBuilder();
        Transform t = go.transform;
        text.AppendLine(go.name + (go.activeInHierarchy ? "" : " (inactive)") + " position " + Show(t.position) + " rotation " + Show(t.eulerAngles) + " scale " + Show(t.localScale));
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            text.AppendLine("  " + c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                text.AppendLine("    " + f.Name + " = " + Show(f.GetValue(c)));
            }
        }
        return text.ToString();
    }

    static string Show(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case UnityEngine.Object o:
                return o == null ? "null" : o.name;
            case string s:
                return "\"" + s + "\"";
            case Vector3 v:
                return Show(v);
            case System.Collections.ICollection list:
                return value.GetType().Name + "[" + list.Count + "]";
            default:
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
