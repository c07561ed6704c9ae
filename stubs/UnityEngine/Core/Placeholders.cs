// Stand-in for what the engine's scene files and prefab assets hold: with no scene or art files, a
// serialized field that a scene would fill is filled here. An engine-object field still null (and not
// set to None by the scene) gets a prefab asset when its name says it holds a prefab (healthBarPrefab),
// else a component of that type on the same object, else, for a script's type, the scene's only object
// of that type, else a new child object named after the field carrying that component (a UI object
// under a UI object; a blank asset for a non-component type); a null string,
// array, list or serializable object gets its empty value, as the engine's serializer leaves none null; a
// field hidden from the inspector gets its empty value too, but never an object. Only the scripts' fields
// are filled, not the engine's own components'. A prefab asked for by name is a blank placeholder: a
// GameObject carrying the project's component class of that name, if there is one, with the parts the
// start adds to it (prefabParts), or what the start registers under that name (RegisterPrefab).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 3;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly HashSet<GameObject> registered = new HashSet<GameObject>();
        static Type[] componentTypes;
        static readonly HashSet<(Component, string)> none = new HashSet<(Component, string)>();
        static readonly HashSet<Type> noneTypes = new HashSet<Type>();

        // What the project's prefab assets hold besides their class (the parts and values their prefab
        // files give them), as the start registers it: called on each new placeholder prefab, before its
        // fields are filled; it adds the prefab's children with PrefabChild.
        internal static Action<GameObject> prefabParts;

        // What a scene or prefab file gives a part that a field names besides its class, as the start
        // registers it: called on each component made to fill a field.
        internal static Action<Component> placeholderPart;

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
            if (prefabs.TryGetValue(name, out GameObject found) && found != null)
            {
                if (registered.Remove(found))
                {
                    FillTree(found, true);
                }
                return found;
            }
            Type type = ComponentType(name);
            return PlayerLoop.Building(() =>
            {
                GameObject prefab = new GameObject(type != null ? type.Name : name);
                PlayerLoop.MakeAsset(prefab);
                prefabs[name] = prefab;
                if (type != null)
                {
                    prefab.AddComponent(type);
                }
                prefabParts?.Invoke(prefab);
                FillTree(prefab, true);
                return prefab;
            });
        }

        // A prefab asset that the project's files hold under a name no class has (PUN's network prefabs, loaded
        // by path): the start registers its components and adds the children its file holds; its fields are
        // filled when it is first asked for.
        internal static GameObject RegisterPrefab(string name, params Type[] components)
        {
            GameObject prefab = PrefabChild(null, name, components);
            prefabs[name] = prefab;
            registered.Add(prefab);
            return prefab;
        }

        // A child object of a prefab asset, as the prefab's file holds it.
        internal static GameObject PrefabChild(GameObject parent, string name, params Type[] components)
        {
            return PlayerLoop.Building(() =>
            {
                GameObject child = new GameObject(name, components);
                PlayerLoop.MakeAsset(child);
                if (parent != null)
                {
                    child.transform.SetParent(parent.transform, false);
                }
                return child;
            });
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

        // Fills the fields of every component of an object and its children, inactive ones too.
        internal static void FillTree(GameObject root, bool asset)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                Fill(c, asset);
            }
        }

        internal static void Fill(Component component, bool asset, int depth = 0)
        {
            if (component.GetType().Assembly == typeof(Object).Assembly)
            {
                return;
            }
            foreach (FieldInfo field in JsonUtility.SerializableFields(component.GetType()))
            {
                // A field hidden from the inspector is still serialized: it gets its empty value, but no object.
                if (field.GetValue(component) != null || field.IsDefined(typeof(HideInInspector)) && typeof(Object).IsAssignableFrom(field.FieldType) || none.Contains((component, field.Name))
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
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return Empty(type, depth);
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
                placeholderPart?.Invoke(added);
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

        // The serializer's empty value, with the empty values of a new object's own null fields filled in too.
        static object Empty(Type type, int depth)
        {
            object value = JsonUtility.EmptyValue(type);
            if (value != null && depth < MaxDepth && type != typeof(string) && !type.IsArray && !type.IsGenericType)
            {
                foreach (FieldInfo field in JsonUtility.SerializableFields(type))
                {
                    if (field.GetValue(value) == null && !typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(value, Empty(field.FieldType, depth + 1));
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
