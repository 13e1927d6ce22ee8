// Stand-in for the Unity engine's player loop (stand-in only API): runs frames on its own clock, keeps state, draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public static class StandIn
{
    internal static readonly List<GameObject> s_objects = new List<GameObject>();
    internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
    internal static readonly List<Invocation> s_invokes = new List<Invocation>();
    internal static bool s_inFrame, s_endOfFrame;
    private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
    private static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
    private static List<Component> s_deferred;
    private static string s_pendingLevel;
    private static bool s_resetting;

    // Folder that Resources.Load reads; Application.persistentDataPath.
    public static string ResourcesPath { get; set; } = "Resources";
    public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "StandIn");
    // Set by Application.Quit.
    public static bool QuitRequested { get; set; }
    // Exceptions thrown by scripts in engine calls (messages, coroutines, Invoke): as in Unity, they
    // are logged (to Console.Error) and the frame goes on.
    public static List<Exception> Errors { get; } = new List<Exception>();
    // Feeds Input.mousePosition.
    public static Vector3 MousePosition { get; set; }

    // Input.GetKeyDown(key) is true during the next frame.
    public static void PressKey(KeyCode key) => Input.s_next.Add(key);

    // Stands in for a scene file: Application.LoadLevel(name) calls build once the old scene is cleared.
    public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

    // One frame: clock, input, Start, Update, coroutines, animation/audio/particles, LateUpdate,
    // Invoke, due Destroy calls, rendering (each enabled camera on an active object), end of frame
    // (WaitForEndOfFrame), then a pending LoadLevel.
    public static void Step(float deltaTime)
    {
        if (s_inFrame)
            throw new InvalidOperationException("StandIn.Step called inside a frame.");
        s_inFrame = true;
        try
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            GameObject[] objects = s_objects.ToArray();
            foreach (MonoBehaviour mb in Scripts(objects))
            {
                if (!mb.m_started && Runs(mb))
                {
                    mb.m_started = true;
                    mb.Message("Start");
                }
            }
            Each(objects, "Update");
            RunCoroutines(false);
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour) && !c.m_destroyed && go.activeInHierarchy && (c as Behaviour)?.m_enabled != false)
                        c.Tick(Time.deltaTime);
                }
            }
            Each(objects, "LateUpdate");
            RunInvokes();
            int i;
            while ((i = s_destroys.FindIndex(d => d.Value <= Time.s_time)) >= 0)
            {
                Object obj = s_destroys[i].Key;
                s_destroys.RemoveAt(i);
                DestroyNow(obj);
            }
            Array.ForEach(Camera.allCameras, c => c.Render());
            s_endOfFrame = true;
            RunCoroutines(true);
        }
        finally
        {
            s_inFrame = s_endOfFrame = false;
        }
        string level = s_pendingLevel;
        s_pendingLevel = null;
        if (level != null)
            DoLoadLevel(level);
    }

    // Steps frames of deltaTime until the given time has passed.
    public static void Run(float seconds, float deltaTime = 1f / 30f)
    {
        for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--)
            Step(deltaTime);
    }

    // Destroys every object (kept ones too, with their OnDestroy) and clears scenes, input, clock and errors.
    public static void Reset()
    {
        s_resetting = true;
        try
        {
            for (int pass = 0; pass < 3; pass++)
                s_objects.FindAll(go => (object)go.transform.m_parent == null).ForEach(DestroyNow);
        }
        finally
        {
            s_resetting = false;
        }
        s_objects.ForEach(go => { go.m_components.ForEach(c => c.m_destroyed = true); go.m_destroyed = true; });
        s_objects.Clear();
        s_coroutines.Clear();
        s_invokes.Clear();
        s_destroys.Clear();
        s_scenes.Clear();
        s_deferred = null;
        s_pendingLevel = null;
        s_inFrame = s_endOfFrame = QuitRequested = false;
        Errors.Clear();
        MousePosition = Vector3.zero;
        Time.Clear();
        Input.Clear();
        Screen.SetResolution(1280, 720, false);
        Screen.showCursor = true;
        Application.Clear();
        RenderTexture.active = null;
    }

    private static bool Runs(MonoBehaviour mb) => mb.m_awoken && mb.isActiveAndEnabled;

    private static IEnumerable<MonoBehaviour> Scripts(GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    yield return mb;
            }
        }
    }

    private static void Each(GameObject[] objects, string message)
    {
        foreach (MonoBehaviour mb in Scripts(objects))
        {
            if (mb.m_started && Runs(mb))
                mb.Message(message);
        }
    }

    private static void RunCoroutines(bool endOfFrame)
    {
        foreach (Coroutine co in s_coroutines.ToArray())
        {
            co.m_done |= !co.m_owner.CanRunCoroutines;
            if (!co.m_done && co.Due(endOfFrame))
                co.Advance();
        }
        s_coroutines.RemoveAll(co => co.m_done);
    }

    private static void RunInvokes()
    {
        foreach (Invocation inv in s_invokes.ToArray())
        {
            inv.m_cancelled |= inv.m_owner.m_destroyed;
            if (inv.m_cancelled || Time.s_time < inv.m_due)
                continue;
            inv.m_cancelled = true;
            inv.m_owner.Send(inv.m_name, null);
        }
        s_invokes.RemoveAll(i => i.m_cancelled);
    }

    internal static object Call(MethodInfo method, object target, object[] args)
    {
        try
        {
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        catch (Exception e)
        {
            Fail(e);
            return null;
        }
    }

    internal static void Fail(Exception e)
    {
        Errors.Add(e);
        if (!s_resetting)
            Console.Error.WriteLine(e);
    }

    // Awake (once) and OnEnable for a component of an active object. Deferred while a scene is
    // built, so that all its objects exist and are set up before the first Awake, as in Unity.
    internal static void Awaken(Component c)
    {
        if (s_deferred != null)
            s_deferred.Add(c);
        else if (!c.m_destroyed && c.m_gameObject.activeInHierarchy)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                c.Message("Awake");
            }
            if ((c as Behaviour)?.isActiveAndEnabled == true)
                SendEnable(c);
        }
    }

    internal static void SendEnable(Component c)
    {
        if (!c.m_live)
        {
            c.m_live = true;
            c.Message("OnEnable");
        }
    }

    internal static void SendDisable(Component c)
    {
        if (c.m_live)
        {
            c.m_live = false;
            c.Message("OnDisable");
        }
    }

    // The object's activeInHierarchy changed: wake or disable it and its active descendants.
    // Deactivation stops their coroutines.
    internal static void ActiveChanged(GameObject go, bool active)
    {
        foreach (Component c in go.m_components.ToArray())
        {
            if (active)
                Awaken(c);
            else
            {
                SendDisable(c);
                (c as MonoBehaviour)?.StopAllCoroutines();
            }
        }
        foreach (Transform child in go.transform.m_children.ToArray())
        {
            if (child.m_gameObject.m_activeSelf)
                ActiveChanged(child.m_gameObject, active);
        }
    }

    internal static void QueueDestroy(Object obj, float delay) => s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));

    // A GameObject takes its children and components with it; a component alone is removed.
    internal static void DestroyNow(Object obj)
    {
        if (obj.m_destroyed || obj is Transform)
            return;
        if (obj is GameObject go)
        {
            Transform parent = go.transform.m_parent;
            DestroyTree(go);
            parent?.m_children.Remove(go.transform);
        }
        else if (obj is Component c)
        {
            SendDisable(c);
            if (c.m_awoken)
                c.Message("OnDestroy");
            c.m_destroyed = true;
            c.m_gameObject?.m_components.Remove(c);
        }
        obj.m_destroyed = true;
    }

    // OnDisable and OnDestroy for the object's components, then its children; then all are marked destroyed.
    private static void DestroyTree(GameObject go)
    {
        if (go.m_destroying)
            return;
        go.m_destroying = true;
        foreach (Component c in go.m_components.ToArray())
        {
            SendDisable(c);
            if (c.m_awoken && !c.m_destroyed)
                c.Message("OnDestroy");
        }
        foreach (Transform child in go.transform.m_children.ToArray())
            DestroyTree(child.m_gameObject);
        go.m_components.ForEach(c => c.m_destroyed = true);
        go.m_destroyed = true;
        s_objects.Remove(go);
    }

    internal static void LoadLevel(string name)
    {
        if (s_inFrame)
            s_pendingLevel = name;
        else
            DoLoadLevel(name);
    }

    // Destroys the roots not kept, then builds the registered scene (Awake deferred until it is built).
    private static void DoLoadLevel(string name)
    {
        s_objects.FindAll(go => !go.m_keep && (object)go.transform.m_parent == null).ForEach(DestroyNow);
        Application.s_loadedLevelName = name;
        s_deferred = new List<Component>();
        try
        {
            if (s_scenes.TryGetValue(name, out Action build))
                build();
        }
        finally
        {
            List<Component> created = s_deferred;
            s_deferred = null;
            created.ForEach(Awaken);
        }
    }
}
