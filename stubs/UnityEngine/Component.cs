// Stand-in for the Unity engine's Component, Behaviour and colliders: keeps state, draws nothing.
using System;

namespace UnityEngine;

public class Component : Object
{
    [NonSerialized] internal GameObject m_gameObject;
    [NonSerialized] internal bool m_awoken;
    // True between the OnEnable and OnDisable messages.
    [NonSerialized] internal bool m_live;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject?.transform;

    public override string name
    {
        get => (object)m_gameObject == null ? base.name : m_gameObject.name;
        set { if ((object)m_gameObject == null) base.name = value; else m_gameObject.name = value; }
    }

    public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
    public Animation animation => GetComponent<Animation>();
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

    public T GetComponent<T>() => (object)m_gameObject == null ? default(T) : m_gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);

    public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);

    // Engine messages (Awake, OnEnable, OnDisable, OnDestroy); scripts receive them by reflection.
    internal virtual void Message(string name) { }

    // Advances engine state (animation, audio, particles) once a frame.
    internal virtual void Tick(float deltaTime) { }
}

public class Behaviour : Component
{
    internal bool m_enabled = true;

    public bool isActiveAndEnabled => m_enabled && !m_destroyed && m_gameObject.activeInHierarchy;

    public bool enabled
    {
        get => m_enabled;
        set
        {
            m_enabled = value;
            if (value && m_awoken && isActiveAndEnabled)
                StandIn.SendEnable(this);
            else if (!value)
                StandIn.SendDisable(this);
        }
    }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;

    // Empty for a disabled collider or one on an inactive object.
    public Bounds bounds => enabled && m_gameObject.activeInHierarchy ? WorldBounds() : new Bounds();

    internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    /// <summary>
    /// Scales and moves the box but ignores the transform's rotation; Unity's bounds enclose the
    /// rotated box, so a turned collider gives a smaller or shifted box here than in the engine.
    /// </summary>
    internal override Bounds WorldBounds()
    {
        Vector3 scale = transform.lossyScale, s = Vector3.Scale(size, scale);
        return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
    }
}
