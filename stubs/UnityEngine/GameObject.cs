// Stand-in for the Unity engine's GameObject: holds components, active state, layer and tag; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum SendMessageOptions { DontRequireReceiver }

public sealed class GameObject : Object
{
    internal readonly List<Component> m_components = new List<Component>();
    internal bool m_activeSelf = true, m_keep, m_destroying;
    private readonly Transform m_transform = new Transform();

    public GameObject(string name)
    {
        this.name = name;
        m_transform.m_gameObject = this;
        m_transform.m_awoken = true;
        m_components.Add(m_transform);
        StandIn.s_objects.Add(this);
    }

    public Transform transform => m_transform;
    public int layer { get; set; }
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => m_activeSelf;
    public bool activeInHierarchy => m_activeSelf && ((object)m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy);

    public Animation animation => GetComponent<Animation>();
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        m_activeSelf = value;
        if (was != activeInHierarchy)
            StandIn.ActiveChanged(this, !was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // Adds the [RequireComponent] types first; Awake runs at once when the object is active.
    public Component AddComponent(Type type)
    {
        // Reads only the first two types of each attribute; Unity's RequireComponent can name a
        // third, which is not added here.
        foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type needed in new[] { require.m_Type0, require.m_Type1 })
            {
                if (needed != null && (object)GetComponent(needed) == null)
                    AddComponent(needed);
            }
        }
        Component c = (Component)Activator.CreateInstance(type, true);
        c.m_gameObject = this;
        m_components.Add(c);
        if (activeInHierarchy)
            StandIn.Awaken(c);
        return c;
    }

    public Component GetComponent(Type type) => m_components.Find(c => !c.m_destroyed && type.IsInstanceOfType(c));
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(string type) => m_components.Find(c => !c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type));
    public T[] GetComponents<T>() => Filter<T>(m_components.FindAll(c => !c.m_destroyed));
    public T GetComponentInChildren<T>() => Array.Find(GetComponentsInChildren<T>(), c => true);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Filter<T>(Descend(includeInactive));

    private static T[] Filter<T>(IEnumerable<Component> components)
    {
        List<T> found = new List<T>();
        foreach (Component c in components)
        {
            if (c is T t)
                found.Add(t);
        }
        return found.ToArray();
    }

    // Components of this object and its descendants, depth first.
    internal List<Component> Descend(bool includeInactive)
    {
        List<Component> all = new List<Component>();
        if (m_destroyed || !includeInactive && !activeInHierarchy)
            return all;
        all.AddRange(m_components.FindAll(c => !c.m_destroyed));
        foreach (Transform child in m_transform.m_children)
            all.AddRange(child.m_gameObject.Descend(includeInactive));
        return all;
    }

    // Calls the method on every MonoBehaviour of this object (a missing receiver would only be logged);
    // an inactive object receives nothing.
    public void SendMessage(string methodName) => Send(methodName, null);
    public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });
    /// <summary>
    /// The options argument is ignored and a missing receiver is never reported, whereas Unity logs
    /// an error when no receiver exists unless DontRequireReceiver is passed.
    /// </summary>
    public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, new[] { value });

    internal void Send(string methodName, object[] args)
    {
        if (!m_destroyed && activeInHierarchy)
        {
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                    mb.Send(methodName, args);
            }
        }
    }

    /// <summary>
    /// Compares the whole name only; Unity's Find reads a name containing slashes as a path down
    /// the hierarchy, which never matches here.
    /// </summary>
    public static GameObject Find(string name) => StandIn.s_objects.Find(go => !go.m_destroyed && go.activeInHierarchy && go.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => Array.Find(FindGameObjectsWithTag(tag), go => true);
    public static GameObject[] FindGameObjectsWithTag(string tag) => StandIn.s_objects.FindAll(go => !go.m_destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
}
