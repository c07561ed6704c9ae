// Stand-in for the engine's Resources (UnityEngine): with no art files here, a prefab asked for by name is
// the blank placeholder prefab of that name (a GameObject carrying the project's component class of that
// name, if there is one), a text asset is a data file shipped in Resources/ beside the program, and any
// other asset is a blank one named after it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        // Without a type the kind of asset is not known: a name that carries one of the project's
        // component classes (as "EquipmentCirclePrefab" carries EquipmentCircle) is a prefab; any other
        // name is not among the resources, and the engine gives null for that.
        public static Object Load(string path)
        {
            string name = AssetName(path);
            return PrefabClass(name) != null ? Asset(name, typeof(GameObject)) : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                return (T)(Object)LoadText(path);
            }
            return (T)Asset(AssetName(path), typeof(T));
        }

        // A data file shipped in Resources/ beside the program (.json, .txt or .bytes), or null as the
        // engine gives for a missing resource.
        static TextAsset LoadText(string path)
        {
            foreach (string extension in new[] { ".json", ".txt", ".bytes" })
            {
                string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (System.IO.File.Exists(file))
                {
                    return new TextAsset { name = AssetName(path), content = System.IO.File.ReadAllText(file) };
                }
            }
            return null;
        }

        // Every object of the type, inactive ones too, as an array of that type.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return PlayerLoop.FindArray(type, true);
        }

        static string AssetName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        static Type PrefabClass(string name)
        {
            Type type = Placeholders.ComponentType(name);
            if (type == null && name.EndsWith("Prefab", StringComparison.Ordinal))
            {
                type = Placeholders.ComponentType(name.Substring(0, name.Length - "Prefab".Length));
            }
            return type;
        }

        // The asset of that name and type, the same object each time it is asked for (also for asset bundles).
        internal static Object Asset(string name, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                Type component = PrefabClass(name);
                return Placeholders.Prefab(component != null ? component.Name : name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = (GameObject)Asset(name, typeof(GameObject));
                Component found = prefab.GetComponent(type);
                if (found == null)
                {
                    found = PlayerLoop.Building(() =>
                    {
                        Component added = prefab.AddComponent(type);
                        Placeholders.Fill(added, true);
                        return added;
                    });
                }
                return found;
            }
            if (!assets.TryGetValue((type, name), out Object asset) || asset == null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                assets[(type, name)] = asset;
            }
            return asset;
        }
    }
}
