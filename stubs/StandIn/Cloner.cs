// Part of the stand-in engine (stands in for Unity's Object.Instantiate): a deep copy of an object
// tree. Each component's serialized fields (public or [SerializeField], not readonly or
// [NonSerialized]) are copied; a reference to an object inside the copied tree points at its copy,
// other references stay; [Serializable] classes, arrays and lists are copied item by item; other
// fields keep the values the component's constructor gives them, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(source, map, pairs);
            clone.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);

            Transform t = clone.transform;
            if (parent != null) t.AttachRaw(parent);
            if (worldSpace)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }

            List<Component> added = new List<Component>();
            foreach ((Component _, Component to) in pairs) added.Add(to);
            Engine.TreeAdded(added);
            return original is GameObject ? clone as T : map[original] as T;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject clone = new GameObject(source.name);
            clone.layer = source.layer;
            clone.activeSelfFlag = source.activeSelfFlag;
            map[source] = clone;
            Transform st = source.transform, ct = clone.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            ((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
            map[st] = ct;
            pairs.Add((st, ct));
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                clone.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.AttachRaw(ct);
            }
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
            InitSerializedDefaults(to);
        }

        // Unity's serializer never leaves a serialized string, list or array null: a new component
        // gets "" and empty collections, as it would from the inspector.
        internal static void InitSerializedDefaults(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            FieldInfo[] fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                case string _:
                    return value;
                case UnityEventBase e:
                    return CopyEvent(e, map);
            }
            Type type = value.GetType();
            // A struct is copied whole here even when it is not [Serializable]; Unity serializes
            // only [Serializable] structs, so in Unity such a field keeps its constructor value in
            // the copy.
            if (type.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType)
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(copy, Copy(f.GetValue(value), map));
                }
                return copy;
            }
            // A reference to a class that is not [Serializable], such as a Dictionary, is returned
            // as it is, so the original and the clone share one object; Unity does not serialize
            // such a field, so in Unity the clone keeps the value its constructor gives.
            return value;
        }

        static UnityEventBase CopyEvent(UnityEventBase e, Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
            foreach (PersistentCall call in e.persistentCalls)
            {
                Object target = call.target != null && map.TryGetValue(call.target, out Object mapped) ? mapped : call.target;
                copy.persistentCalls.Add(new PersistentCall { target = target, methodName = call.methodName });
            }
            return copy;
        }
    }
}
