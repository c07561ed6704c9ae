// Stand-in for the engine's JsonUtility (UnityEngine): the engine's field rules (public and
// [SerializeField] fields of [Serializable] types; no properties, no dictionaries; a null string, list or
// serializable object is written as empty), handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new EngineFieldResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MaxDepth = 64
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            // Types deriving from the engine's Object are parsed like any other here; Unity throws
            // for MonoBehaviour and ScriptableObject types and offers FromJsonOverwrite instead.
            return (T)FromJson(json, typeof(T));
        }

        static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject(json, type, settings);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        internal static bool IsSerializableField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
            {
                return false;
            }
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            // A list or array of lists or arrays passes this check; Unity serializes no such
            // nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute)) || t.Namespace == "UnityEngine";
        }

        internal static IEnumerable<FieldInfo> SerializableFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerializableField(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        sealed class EngineFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return SerializableFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                FieldInfo field = (FieldInfo)member;
                property.Readable = true;
                property.Writable = true;
                property.ValueProvider = new EmptyForNull(field);
                if (typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    // Engine object fields are left out of the JSON here; Unity writes each as an
                    // instance ID.
                    property.Ignored = true;
                }
                return property;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (typeof(IDictionary).IsAssignableFrom(objectType))
                {
                    return CreateObjectContract(objectType);
                }
                return base.CreateContract(objectType);
            }

            // Like the engine, a type with no parameterless constructor is made without running one.
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    contract.OverrideCreator = args => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.CreatorParameters.Clear();
                }
                return contract;
            }
        }

        // The engine writes a null string as "", a null list or array as [] and a null serializable
        // object as an object with its default values.
        sealed class EmptyForNull : IValueProvider
        {
            readonly FieldInfo field;

            public EmptyForNull(FieldInfo field)
            {
                this.field = field;
            }

            public void SetValue(object target, object value)
            {
                field.SetValue(target, value);
            }

            public object GetValue(object target)
            {
                return field.GetValue(target) ?? EmptyValue(field.FieldType);
            }
        }

        // The empty value the engine's serializer gives a null field of this type: "" for a string, an empty
        // array or list, a new serializable object; none for an engine object or a type it cannot make.
        internal static object EmptyValue(Type t)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t.IsGenericType)
            {
                return Activator.CreateInstance(t);
            }
            if (t.IsAbstract || typeof(Object).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            return Activator.CreateInstance(t);
        }
    }
}
