// Stand-in for the Unity engine (not Unity's code): serialized fields, as JsonUtility, Resources and
// Instantiate use them, written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Copier
    {
        /// <summary>
        /// The fields Unity serializes: public ones and [SerializeField] ones. For the stand-in's
        /// own components, every field of the component type itself.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            bool builtIn = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (builtIn || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        yield return f;
                    }
                }
            }
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledFlag = b.enabledFlag;
            }
        }

        /// <summary>
        /// References into the copied hierarchy point at the copies; lists, arrays and serializable
        /// objects are copied; other objects are shared.
        /// </summary>
        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object unityObject)
            {
                return map.TryGetValue(unityObject, out Object copy) ? copy : value;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Copy(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list && type.IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    result.Add(Copy(item, map));
                }
                return result;
            }
            // Unity does not serialize dictionary fields. Here a dictionary is copied into a new
            // one whose keys and values are the same objects, not copies.
            if (value is IDictionary dictionary)
            {
                var result = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[entry.Key] = entry.Value;
                }
                return result;
            }
            if (type.IsDefined(typeof(SerializableAttribute)) || type.IsValueType)
            {
                object result = RuntimeHelpers.GetUninitializedObject(type);
                // Every instance field of a nested serializable class or struct is copied, private
                // and [NonSerialized] ones included. Unity copies only the fields it serializes.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(result, Copy(f.GetValue(value), map));
                }
                return result;
            }
            return value;
        }
    }

    /// <summary>
    /// Public fields to and from JSON. In the data files, a sprite is named by a string and loads
    /// as a blank sprite of that name.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var values = new Dictionary<string, object>();
            foreach (FieldInfo f in Copier.Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                values[f.Name] = value is Enum ? Convert.ToInt32(value) : value;
            }
            // Only the top level goes through Copier.Fields, and only its enums become ints.
            // Nested values go to System.Text.Json as they are, and by default it writes public
            // properties, not fields. Unity writes the serialized fields of nested objects.
            return JsonSerializer.Serialize(values);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            object result = typeof(T).GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(typeof(T))
                : RuntimeHelpers.GetUninitializedObject(typeof(T));
            FromJsonOverwrite(json, result);
            return (T)result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    Fill(objectToOverwrite, document.RootElement);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        private static void Fill(object target, JsonElement element)
        {
            foreach (FieldInfo f in Copier.Fields(target.GetType()))
            {
                if (element.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(target, Read(value, f.FieldType));
                }
            }
        }

        private static object Read(JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return value.GetString();
            }
            if (type == typeof(bool))
            {
                return value.GetBoolean();
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(value.GetDouble(), type);
            }
            if (type == typeof(Sprite))
            {
                return new Sprite(value.GetString());
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = value.EnumerateArray().Select(item => Read(item, elementType)).ToArray();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (object item in items)
                {
                    list.Add(item);
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(elementType, items.Length);
                list.CopyTo(array, 0);
                return array;
            }
            object result = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            Fill(result, value);
            return result;
        }
    }

    /// <summary>
    /// Assets are JSON files in a Resources folder beside the program. "m_Script" names the
    /// ScriptableObject type; the other properties are its fields.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string json = File.ReadAllText(file);
            string typeName;
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                typeName = document.RootElement.GetProperty("m_Script").GetString();
            }
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            asset.name = Path.GetFileName(path);
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }
    }
}
