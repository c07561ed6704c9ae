// Stand-in for the engine's Instantiate (UnityEngine): a deep copy of the object tree; serialized fields
// are copied, and references to objects inside the tree are pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject rootCopy = PlayerLoop.Building(() =>
            {
                GameObject copy = CopyTree(sourceRoot, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                return copy;
            });
            rootCopy.name = sourceRoot.name + "(Clone)";
            Transform t = rootCopy.transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            PlayerLoop.Wake(rootCopy);
            return original is GameObject ? rootCopy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            Transform from = source.transform;
            if (from.GetType() != typeof(Transform))
            {
                copy.AddComponent(from.GetType());
                CopyFields(from, copy.transform, map);
            }
            copy.transform.localPosition = from.localPosition;
            copy.transform.localRotation = from.localRotation;
            copy.transform.localScale = from.localScale;
            map[from] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).enabled = b.enabled;
                }
                map[c] = cc;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in JsonUtility.SerializableFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            // Past ten nested levels the value is shared with the original, not copied. Unity's
            // serializer stops at its depth limit and leaves the deeper fields unset.
            if (depth > 10)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            Type type = value.GetType();
            if (!JsonUtility.IsSerializableType(type) || type.IsValueType && type.Namespace == "UnityEngine")
            {
                return value;
            }
            object clone = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            foreach (FieldInfo f in JsonUtility.SerializableFields(type))
            {
                f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            }
            return clone;
        }
    }
}
