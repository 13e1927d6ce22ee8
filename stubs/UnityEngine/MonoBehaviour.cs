// Stand-in for the Unity engine's MonoBehaviour, coroutines and Invoke: runs on the stand-in's frames, draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
    [NonSerialized] internal bool m_started;

    internal bool CanRunCoroutines => !m_destroyed && m_gameObject.activeInHierarchy;

    // Runs the routine to its first yield; none starts on an inactive object.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null || !CanRunCoroutines)
            return null;
        Coroutine co = new Coroutine(this, routine);
        StandIn.s_coroutines.Add(co);
        co.Advance();
        return co;
    }

    public void StopAllCoroutines() => StandIn.s_coroutines.ForEach(co => co.m_done |= co.m_owner == (object)this);

    public void Invoke(string methodName, float time) => StandIn.s_invokes.Add(new Invocation { m_owner = this, m_name = methodName, m_due = Time.s_time + time });
    public void CancelInvoke() => StandIn.s_invokes.ForEach(i => i.m_cancelled |= i.m_owner == (object)this);
    public void CancelInvoke(string methodName) => StandIn.s_invokes.ForEach(i => i.m_cancelled |= i.m_owner == (object)this && i.m_name == methodName);

    internal override void Message(string name) => Send(name, null);

    // Calls a method by name (any access level, base classes too) with the arguments when it takes
    // them, else without; a method returning IEnumerator is started as a coroutine. False when there
    // is no such method.
    internal bool Send(string methodName, object[] args)
    {
        MethodInfo m = args != null ? Find(GetType(), methodName, args.Length) : null;
        if (m == null)
        {
            m = Find(GetType(), methodName, 0);
            args = null;
        }
        if (m != null && StandIn.Call(m, this, args) is IEnumerator routine)
            StartCoroutine(routine);
        return m != null;
    }

    private static MethodInfo Find(Type type, string name, int argCount)
    {
        if (s_methods.TryGetValue((type, name, argCount), out MethodInfo found))
            return found;
        for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount);
        return s_methods[(type, name, argCount)] = found;
    }
}

internal sealed class Invocation
{
    internal MonoBehaviour m_owner;
    internal string m_name;
    internal double m_due;
    internal bool m_cancelled;
}

public class YieldInstruction { }

public sealed class WaitForEndOfFrame : YieldInstruction { }

// Treated as the next frame.
public sealed class WaitForFixedUpdate : YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_seconds;

    public WaitForSeconds(float seconds) { m_seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
    private enum Wait { NextFrame, Seconds, EndOfFrame, Other }

    internal readonly MonoBehaviour m_owner;
    internal bool m_done;
    private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
    private readonly List<Coroutine> m_waiters = new List<Coroutine>();
    private Wait m_wait;
    private int m_frame;
    private double m_resumeAt;
    private Coroutine m_other;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        m_owner = owner;
        m_stack.Push(routine);
    }

    // Whether it resumes in this phase (Update or end of frame) of the current frame.
    internal bool Due(bool endOfFrame)
    {
        if (m_wait == Wait.EndOfFrame)
            return endOfFrame && Time.frameCount >= m_frame;
        if (endOfFrame)
            return false;
        return m_wait == Wait.Other ? m_other.m_done : Time.frameCount > m_frame && (m_wait != Wait.Seconds || Time.s_time >= m_resumeAt);
    }

    // Runs the routine up to its next yield (nested IEnumerators inline) and records what it waits for.
    internal void Advance()
    {
        while (!m_done)
        {
            if (m_stack.Count == 0)
            {
                m_done = true;
                // Whoever waits on this coroutine goes on in the same frame.
                foreach (Coroutine waiter in m_waiters)
                {
                    if (!waiter.m_done && waiter.m_other == this && waiter.m_owner.CanRunCoroutines)
                        waiter.Advance();
                }
                return;
            }
            IEnumerator top = m_stack.Peek();
            bool more = false;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                StandIn.Fail(e);
                m_stack.Clear();
            }
            if (!more)
            {
                if (m_stack.Count > 0)
                    m_stack.Pop();
                continue;
            }
            m_frame = Time.frameCount;
            object current = top.Current;
            if (current is IEnumerator nested)
                m_stack.Push(nested);
            else if (current is Coroutine other)
            {
                if (other.m_done)
                    continue;
                m_wait = Wait.Other;
                m_other = other;
                other.m_waiters.Add(this);
                return;
            }
            else
            {
                m_wait = current is WaitForSeconds ? Wait.Seconds : current is WaitForEndOfFrame ? Wait.EndOfFrame : Wait.NextFrame;
                m_resumeAt = Time.s_time + ((current as WaitForSeconds)?.m_seconds ?? 0f);
                if (m_wait == Wait.EndOfFrame && (!StandIn.s_inFrame || StandIn.s_endOfFrame))
                    m_frame++;
                return;
            }
        }
    }
}
