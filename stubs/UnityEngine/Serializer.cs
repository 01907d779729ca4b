// Stand-in for the Unity engine: the serializer's part. New objects get empty lists, arrays,
// strings and [Serializable] class instances in their serialized fields, and Instantiate copies
// those fields, pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>
        /// Nesting stops at 7 levels here, while Unity's serializer allows 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static bool IsCore(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        static bool IsElement(Type t)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
            return IsSerializable(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(t) && !t.ContainsGenericParameters;
        }

        /// <summary>Fills the null serialized fields of a new object, as Unity's serializer leaves them.</summary>
        internal static void FillDefaults(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object value = DefaultValue(f.FieldType, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object DefaultValue(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (IsSerializableClass(t) && depth < MaxDepth)
            {
                object instance = Engine.NewInstance(t);
                FillDefaults(instance, depth + 1);
                return instance;
            }
            return null;
        }

        /// <summary>Copies the serialized fields of one object into another, remapping references through map.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
            if (from is UnityEventBase e) ((UnityEventBase)to).CopyPersistent(e, map);
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
            Type t = value.GetType();
            // Structs are returned as they are, so a list or object reference inside a
            // serializable struct is shared with the original and not remapped. Unity's
            // Instantiate copies those fields and remaps them.
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), t.GetElementType(), map, depth), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                Type element = t.GetGenericArguments()[0];
                foreach (object item in list) copy.Add(Copy(item, element, map, depth));
                return copy;
            }
            if (depth >= MaxDepth) return null;
            object instance = Engine.NewInstance(t);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
