// Part of the engine stand-in (stubs/UnityEngine): Instantiate. A GameObject is cloned with its children
// and components; each component's public and [SerializeField] fields are copied as Unity serializes
// them, references into the cloned hierarchy pointing at the clones. Listeners of events are not copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

#pragma warning disable SYSLIB0050 // IsNotSerialized and TypeAttributes.Serializable are what Unity goes by

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src == null)
            {
                Object copy = original is Material m ? new Material(m) : original.ShallowClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);

            Transform rootTransform = root.m_transform, srcTransform = src.m_transform;
            if (position.HasValue)
            {
                rootTransform.Attach(parent);
                rootTransform.position = position.Value;
                rootTransform.rotation = rotation.Value;
            }
            else if (parent == null)
            {
                rootTransform.m_localPosition = srcTransform.position;
                rootTransform.m_localRotation = srcTransform.rotation;
            }
            else
            {
                rootTransform.Attach(parent);
                if (worldStays)
                {
                    rootTransform.position = srcTransform.position;
                    rootTransform.rotation = srcTransform.rotation;
                }
            }
            ClearTemplate(root);
            Engine.Refresh(root); // Awake and OnEnable if it landed active in the scene
            return original is GameObject ? root : map[original];
        }

        internal static void ClearTemplate(GameObject go)
        {
            go.m_isTemplate = false;
            foreach (Transform t in go.m_transform.m_children) ClearTemplate(t.m_gameObject);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, true, src.m_transform is RectTransform);
            dst.m_activeSelf = src.m_activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            Transform s = src.m_transform, d = dst.m_transform;
            d.m_localPosition = s.m_localPosition;
            d.m_localRotation = s.m_localRotation;
            d.m_localScale = s.m_localScale;
            if (s is RectTransform srt) ((RectTransform)d).sizeDelta = srt.sizeDelta;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(clone);
                map[c] = clone;
                pairs.Add(new KeyValuePair<Component, Component>(c, clone));
            }
            foreach (Transform child in s.m_children)
                CloneTree(child.m_gameObject, map, pairs).m_transform.Attach(d);
            return dst;
        }

        // A component built from a view stands for a deserialized one: its serialized strings, arrays,
        // Lists and [Serializable] objects (events too) are never null.
        internal static void FillDefaults(Component c)
        {
            Dictionary<Object, Object> none = new Dictionary<Object, Object>();
            foreach (FieldInfo f in SerializedFields(c.GetType()))
                if (f.GetValue(c) == null) f.SetValue(c, CloneValue(null, f.FieldType, none, 0));
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (Serializable(f.FieldType)) yield return f;
                }
            }
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                // Persistent listeners are lost as well as runtime ones here, whereas Unity's
                // Instantiate copies the listeners set in the inspector and leaves only the
                // runtime ones behind.
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    // A fresh event: runtime listeners stay with the original.
                    if (f.GetValue(dst) == null && !f.FieldType.IsAbstract) f.SetValue(dst, Activator.CreateInstance(f.FieldType, true));
                    continue;
                }
                f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        // What Unity serializes: primitives, strings, enums, engine structs, engine objects,
        // [Serializable] classes and structs, and arrays or Lists of those.
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableElement(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return UserSerializable(t);
        }

        static bool SerializableElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(t);
        }

        static bool UserSerializable(Type t)
        {
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object CloneValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (type == typeof(string)) return value ?? "";
            if (value == null)
            {
                // Unity's serializer never leaves these null.
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
                if (!type.IsValueType && UserSerializable(type) && depth < 7 && type.GetConstructor(Type.EmptyTypes) != null)
                    return Activator.CreateInstance(type);
                return null;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (type.IsValueType) return value;
            if (value is Array arr)
            {
                Type elementType = type.GetElementType();
                Array result = Array.CreateInstance(elementType, arr.Length);
                for (int i = 0; i < arr.Length; i++) result.SetValue(CloneValue(arr.GetValue(i), elementType, map, depth), i);
                return result;
            }
            if (value is IList list)
            {
                Type elementType = type.GetGenericArguments()[0];
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in list) result.Add(CloneValue(item, elementType, map, depth));
                return result;
            }
            // Nested [Serializable] objects deeper than seven levels come back null here, and null
            // fields at that depth are not filled either; Unity's serializer goes down ten levels
            // before it stops.
            if (depth >= 7) return null;
            // The copy keeps the value's runtime type, so a subclass stays a subclass; Unity's
            // serializer, for a plain [Serializable] field, rebuilds the value as the field's
            // declared type.
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
