// Stand-in for the Unity engine's Transform: parent/children, position, rotation and scale; draws nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

// World position is the parent's position plus the local position scaled by the parent's lossy
// scale; rotation does not move children (a simplification).
public class Transform : Component, IEnumerable
{
    internal Transform m_parent;
    internal readonly List<Transform> m_children = new List<Transform>();
    internal Vector3 m_localPosition;
    internal Quaternion m_localRotation = Quaternion.identity;
    internal Vector3 m_localScale = Vector3.one;

    internal Transform() { }

    public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
    public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
    public Quaternion localRotation { set => m_localRotation = value; }
    public Vector3 lossyScale => (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
    public Transform parent { get => m_parent; set => SetParent(value); }
    public Transform root => (object)m_parent == null ? this : m_parent.root;

    public Vector3 position
    {
        get => (object)m_parent == null ? m_localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition);
        set => m_localPosition = (object)m_parent == null ? value : Divide(value - m_parent.position, m_parent.lossyScale);
    }

    public Quaternion rotation
    {
        get => (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
        set => m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
    }

    // Keeps the world position, rotation and scale.
    private void SetParent(Transform parent)
    {
        if ((object)parent == m_parent)
            return;
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        bool wasActive = m_gameObject.activeInHierarchy;
        m_parent?.m_children.Remove(this);
        m_parent = parent;
        parent?.m_children.Add(this);
        position = pos;
        rotation = rot;
        m_localScale = (object)parent == null ? scale : Divide(scale, parent.lossyScale);
        if (wasActive != m_gameObject.activeInHierarchy)
            StandIn.ActiveChanged(m_gameObject, !wasActive);
    }

    public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

    // World point to local space, by the same simplification as position.
    public Vector3 InverseTransformPoint(Vector3 position) => Divide(position - this.position, lossyScale);
    public void Rotate(Vector3 eulerAngles) => m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles);

    private static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
}
