// Stand-in for what the engine's scene files and prefab assets hold: with no scene or art files, a
// serialized field that a scene would fill is filled here. An engine-object field still null (and not
// set to None by the scene) gets a prefab asset when its name says it holds a prefab (healthBarPrefab),
// else a component of that type on the same object, else, for a script's type, the scene's only object
// of that type, else a new child object named after the field carrying that component (a UI object
// under a UI object; a blank asset for a non-component type); a null string,
// array, list or serializable object gets its empty value, as the engine's serializer leaves none null.
// Only the scripts' fields are filled, not the engine's own components'. A prefab asked for by name is a
// blank placeholder: a GameObject carrying the project's component class of that name, if there is one,
// and what the start registers that the prefab assets of that name or class hold (their art, the parts
// their scripts look up).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 3;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Type[] componentTypes;
        static readonly HashSet<(Component, string)> none = new HashSet<(Component, string)>();
        static readonly HashSet<Type> noneTypes = new HashSet<Type>();
        static readonly Dictionary<string, Type[]> namedPrefabs = new Dictionary<string, Type[]>();
        static readonly Dictionary<Type, Action<GameObject>> classPrefabs = new Dictionary<Type, Action<GameObject>>();

        internal static Type ComponentType(string name)
        {
            if (componentTypes == null)
            {
                componentTypes = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && a.GetName().Name != "UnityEngine")
                    .SelectMany(a =>
                    {
                        try
                        {
                            return a.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            return e.Types.Where(t => t != null);
                        }
                    })
                    .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType)
                    .ToArray();
            }
            return componentTypes.FirstOrDefault(t => t.Name == name)
                ?? componentTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        // A prefab asset: outside the scene, its fields filled like a scene object's.
        internal static GameObject Prefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject prefab) && prefab != null)
            {
                return prefab;
            }
            Type type = ComponentType(name);
            bool wasBuilding = PlayerLoop.building;
            PlayerLoop.building = true;
            try
            {
                prefab = new GameObject(type != null ? type.Name : name);
                PlayerLoop.MakeAsset(prefab);
                prefabs[name] = prefab;
                if (type != null)
                {
                    prefab.AddComponent(type);
                }
                if (namedPrefabs.TryGetValue(name, out Type[] components))
                {
                    foreach (Type component in components)
                    {
                        prefab.AddComponent(component);
                    }
                }
                foreach (KeyValuePair<Type, Action<GameObject>> parts in classPrefabs)
                {
                    if (prefab.GetComponent(parts.Key) != null)
                    {
                        parts.Value(prefab);
                    }
                }
                foreach (Component c in prefab.GetComponentsInChildren<Component>(true))
                {
                    Fill(c, true);
                }
            }
            finally
            {
                PlayerLoop.building = wasBuilding;
            }
            prefabs[name] = prefab;
            return prefab;
        }

        // A prefab asset that holds these components, asked for by its path (Photon/Networking) or name.
        internal static void RegisterPrefab(string name, params Type[] components)
        {
            namedPrefabs[name.Substring(name.LastIndexOf('/') + 1)] = components;
        }

        // What every prefab asset with a component of this class (or a subclass) holds besides it.
        internal static void RegisterPrefab(Type baseClass, Action<GameObject> parts)
        {
            classPrefabs[baseClass] = parts;
        }

        // A field that the scene file sets to None: left null.
        internal static void None(Component component, string field)
        {
            none.Add((component, field));
        }

        // A type of which the scenes and prefabs hold no object (the scripts make them at run time): its
        // fields are left null.
        internal static void None(Type type)
        {
            noneTypes.Add(type);
        }

        internal static void Fill(Component component, bool asset, int depth = 0)
        {
            if (component.GetType().Assembly == typeof(Object).Assembly)
            {
                return;
            }
            foreach (FieldInfo field in JsonUtility.SerializableFields(component.GetType()))
            {
                // A hidden field is still serialized: only an object reference stays as the code sets it.
                if (field.GetValue(component) != null || (field.IsDefined(typeof(HideInInspector)) && typeof(Object).IsAssignableFrom(field.FieldType)) || none.Contains((component, field.Name))
                    || noneTypes.Any(t => t.IsAssignableFrom(field.FieldType)))
                {
                    continue;
                }
                field.SetValue(component, PrefabField(field) ?? Value(component, field.Name, field.FieldType, asset, depth));
            }
        }

        // A field named for a prefab (healthBarPrefab) holds a prefab asset, not a scene object: the placeholder
        // prefab of its component type, or for a GameObject of the project's class the name tells.
        static object PrefabField(FieldInfo field)
        {
            int at = field.Name.IndexOf("Prefab", StringComparison.OrdinalIgnoreCase);
            if (at < 0 || !(field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType)) || field.FieldType == typeof(Transform))
            {
                return null;
            }
            if (field.FieldType == typeof(GameObject))
            {
                string name = field.Name.Substring(0, at);
                return Prefab(name.Length == 0 ? field.Name : char.ToUpperInvariant(name[0]) + name.Substring(1));
            }
            Type type = Concrete(field.FieldType);
            return type == null ? null : Prefab(type.Name).GetComponent(type);
        }

        static object Value(Component owner, string fieldName, Type type, bool asset, int depth)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType)
            {
                return Activator.CreateInstance(type);
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Empty(type, depth);
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                bool plainObject = type == typeof(GameObject) || type == typeof(Transform);
                if (!plainObject)
                {
                    Object existing = Existing(owner, type, asset);
                    if (existing != null)
                    {
                        return existing;
                    }
                }
                Type componentType = plainObject ? null : Concrete(type);
                if (!plainObject && componentType == null)
                {
                    return null;
                }
                GameObject child = owner.transform is RectTransform ? new GameObject(fieldName, typeof(RectTransform)) : new GameObject(fieldName);
                if (asset)
                {
                    PlayerLoop.MakeAsset(child);
                }
                child.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject))
                {
                    return child;
                }
                if (type == typeof(Transform))
                {
                    return child.transform;
                }
                Component added = child.AddComponent(componentType);
                foreach (Component c in child.GetComponents<Component>())
                {
                    Fill(c, asset, depth + 1);
                }
                return added;
            }
            Type assetType = Concrete(type);
            if (assetType == null)
            {
                return null;
            }
            Object blank = (Object)Activator.CreateInstance(assetType, true);
            blank.name = fieldName;
            return blank;
        }

        // The object that a field of this type most likely names: a component of that type on the owner's
        // own object, else, for the scripts' types in a scene, the scene's only one (not the owner). The
        // engine's own parts (texts, images, renderers, ...) are not shared between objects.
        static Object Existing(Component owner, Type type, bool asset)
        {
            Component own = owner.gameObject.GetComponents(type).FirstOrDefault(c => c != owner);
            if (own != null)
            {
                return own;
            }
            if (asset || type.Assembly == typeof(Object).Assembly)
            {
                return null;
            }
            Object[] found = PlayerLoop.FindObjects(type, true).Where(o => o != owner).Take(2).ToArray();
            return found.Length == 1 ? found[0] : null;
        }

        static object Empty(Type type, int depth)
        {
            object value = Activator.CreateInstance(type);
            if (depth < MaxDepth)
            {
                foreach (FieldInfo field in JsonUtility.SerializableFields(type))
                {
                    if (field.GetValue(value) == null && !typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(value, field.FieldType == typeof(string) || field.FieldType.IsArray || field.FieldType.IsGenericType
                            || field.FieldType.GetConstructor(Type.EmptyTypes) != null ? Value(null, field.Name, field.FieldType, true, depth + 1) : null);
                    }
                }
            }
            return value;
        }

        static Type Concrete(Type type)
        {
            if (!type.IsAbstract)
            {
                return type;
            }
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType);
        }
    }
}
