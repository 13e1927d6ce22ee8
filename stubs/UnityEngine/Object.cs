// Stand-in for the Unity engine's Object (fake null, Destroy, Instantiate, Find): keeps state, draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    [NonSerialized] internal bool m_destroyed;
    [NonSerialized] private string m_name = string.Empty;

    public virtual string name { get => m_name; set => m_name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other == null ? this == null : other is Object o && this == o;

    // Destroyed objects compare equal to null, as in Unity.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a.m_destroyed, bNull = (object)b == null || b.m_destroyed;
        return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object exists) => exists != null;

    // Applied after the Update loop, before rendering, of the frame in which t seconds have passed.
    public static void Destroy(Object obj, float t = 0f)
    {
        if ((object)obj != null)
            StandIn.QueueDestroy(obj, t);
    }

    public static void DestroyImmediate(Object obj)
    {
        if ((object)obj != null)
            StandIn.DestroyNow(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if ((object)go != null)
            go.transform.root.gameObject.m_keep = true;
    }

    // Live components on active objects.
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> found = new List<T>();
        foreach (GameObject go in StandIn.s_objects)
        {
            if (!go.m_destroyed && go.activeInHierarchy)
                found.AddRange(go.GetComponents<T>());
        }
        return found.ToArray();
    }

    // Deep-copies a GameObject (the callers' only kind of original) and its hierarchy: each component
    // is created anew and its fields copied, with references into the copied hierarchy pointing at
    // the clones. An active clone wakes at once.
    public static Object Instantiate(Object original)
    {
        if ((object)original == null)
            throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = (GameObject)original;
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        List<Component> copied = new List<Component>();
        GameObject root = CloneTree(source, null, map, copied);
        root.name = source.name + "(Clone)";
        foreach (Component c in copied)
        {
            Component clone = (Component)map[c];
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(clone, Remap(f.GetValue(c), f.GetValue(clone), map));
                }
            }
        }
        if (root.m_activeSelf)
            StandIn.ActiveChanged(root, true);
        return root;
    }

    private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copied)
    {
        GameObject go = new GameObject(source.name) { m_activeSelf = source.m_activeSelf, layer = source.layer, tag = source.tag };
        Transform from = source.transform, to = go.transform;
        to.m_parent = parent;
        parent?.m_children.Add(to);
        to.m_localPosition = from.m_localPosition;
        to.m_localRotation = from.m_localRotation;
        to.m_localScale = from.m_localScale;
        map[source] = go;
        map[from] = to;
        foreach (Component c in source.m_components)
        {
            if (c is Transform || c.m_destroyed)
                continue;
            Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
            clone.m_gameObject = go;
            go.m_components.Add(clone);
            map[c] = clone;
            copied.Add(c);
        }
        foreach (Transform child in from.m_children)
            CloneTree(child.gameObject, to, map, copied);
        return go;
    }

    // Arrays and lists are copied with their items remapped; other containers and plain objects
    // keep the clone's own fresh instance when it has one.
    private static object Remap(object value, object fresh, Dictionary<object, object> map)
    {
        if (value == null || value is string || value.GetType().IsValueType)
            return value;
        if (map.TryGetValue(value, out object mapped))
            return mapped;
        if (value is Object)
            return value;
        if (value is Array array && array.Rank == 1)
        {
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Remap(array.GetValue(i), null, map), i);
            return copy;
        }
        Type type = value.GetType();
        if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(List<>))
            return fresh ?? value;
        IList list = (IList)Activator.CreateInstance(type);
        foreach (object item in (IList)value)
            list.Add(Remap(item, null, map));
        return list;
    }
}
