// Stand-in of the Unity engine: the copy that Object.Instantiate makes, following the engine's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Makes the copy for Object.Instantiate by reflection. For a GameObject or a component it
    /// first creates every object and component of the hierarchy and records each original-to-copy
    /// pair in a map. Only then does it copy fields, so references into the hierarchy point at the
    /// copies and references outside it stay shared. Fields declared in the engine's assembly are
    /// all copied except NonSerialized ones. A script's field is copied only when it is public or
    /// marked SerializeField, is not readonly, and has a type that Serializable accepts.
    /// </summary>
    internal static class Cloner
    {
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original)
        {
            var map = new Dictionary<Object, Object>();
            if (original is GameObject go) return CloneHierarchy(go, map);
            if (original is Component c)
            {
                CloneHierarchy(c.gameObject, map);
                return map[c];
            }
            var copy = (Object)New(original.GetType());
            CopyFields(original, copy, map, 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Copies a hierarchy: objects and components first, then their fields, with references inside the copy pointing at the copies.</summary>
        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var sources = source.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            var copies = new List<GameObject>();
            foreach (var src in sources)
            {
                var t = (Transform)New(typeof(Transform));
                map[src.transform] = t;
                var copy = new GameObject(src.name, src.activeSelf, t) { layer = src.layer, tag = src.tag };
                map[src] = copy;
                copies.Add(copy);
                foreach (var c in src.components)
                {
                    if (c is Transform || c.destroyed) continue;
                    var cc = (Component)New(c.GetType());
                    map[c] = cc;
                    copy.Attach(cc);
                }
            }
            foreach (var src in sources)
            {
                foreach (var c in src.components)
                    if (!c.destroyed) CopyFields(c, map[c], map, 0);
                var t = (Transform)map[src.transform];
                if (src != source)
                {
                    t.parentField = (Transform)map[src.transform.parentField];
                    t.parentField.children.Add(t);
                }
            }
            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            World.AddCopied(copies);
            return root;
        }

        static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The engine's own fields are all copied; a script's only when the engine would serialize them.</summary>
        static bool Copied(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == Engine) return true;
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return (t.IsValueType || t.IsClass) && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copied(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
            if (depth > 10) return null;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != Engine) return type.IsValueType ? value : null;
            var result = type.IsValueType ? value : New(type);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
