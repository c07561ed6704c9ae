// The start's commands: what the engine player and its user would do to the running scene.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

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
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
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
                    Call(Find(words[1]), words[2], words.Skip(3).ToArray());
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

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !PlayerLoop.quit; i++)
        {
            PlayerLoop.Frame();
        }
    }

    // An object by hierarchy path from a root (Canvas/Gui/...), else the first object of that name.
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
        foreach (GameObject root in PlayerLoop.Roots().Where(g => g.name == parts[0]))
        {
            Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (found != null)
            {
                return found.gameObject;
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
    public static object Call(GameObject target, string componentAndMethod, string[] args)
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
        object result = method.Invoke(method.IsStatic ? null : component, values);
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
    public static string Print(GameObject go)
    {
        StringBuilder text = new StringBuilder();
        Transform t = go.transform;
        text.AppendLine(go.name + (go.activeInHierarchy ? "" : " (inactive)") + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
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
            case System.Collections.ICollection list:
                return value.GetType().Name + "[" + list.Count + "]";
            default:
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
