// Stand-in for the Unity engine's runtime services (Time, Application, Screen, Input, Resources, Debug, attributes): keeps state, draws nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public sealed class Time
{
    internal static double s_time;
    private static double s_realtime;

    public static float time => (float)s_time;
    public static float deltaTime { get; private set; }
    public static float realtimeSinceStartup => (float)s_realtime;
    public static int frameCount { get; private set; }

    internal static void Advance(float dt)
    {
        frameCount++;
        deltaTime = dt;
        s_time += dt;
        s_realtime += dt;
    }

    internal static void Clear()
    {
        s_time = s_realtime = 0.0;
        deltaTime = 0f;
        frameCount = 0;
    }
}

public sealed class Application
{
    internal static string s_loadedLevelName = string.Empty;

    public static bool isEditor => false;
    public static int targetFrameRate { get; set; } = -1;
    public static bool runInBackground { get; set; }
    public static string persistentDataPath => StandIn.PersistentDataPath;
    public static string loadedLevelName => s_loadedLevelName;

    // Done at the end of the current frame, or at once outside a frame.
    public static void LoadLevel(string name) => StandIn.LoadLevel(name);
    public static void Quit() => StandIn.QuitRequested = true;

    internal static void Clear()
    {
        s_loadedLevelName = string.Empty;
        targetFrameRate = -1;
        runInBackground = false;
    }
}

public sealed class Screen
{
    public static int width { get; private set; } = 1280;
    public static int height { get; private set; } = 720;
    public static bool showCursor { get; set; } = true;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

// Fed through StandIn: PressKey and MousePosition.
public sealed class Input
{
    internal static HashSet<KeyCode> s_next = new HashSet<KeyCode>();
    private static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

    public static Vector3 mousePosition => StandIn.MousePosition;

    public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

    internal static void NextFrame()
    {
        s_down = s_next;
        s_next = new HashSet<KeyCode>();
    }

    internal static void Clear()
    {
        s_next.Clear();
        s_down.Clear();
    }
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

// Reads <StandIn.ResourcesPath>/<path>.xml as a TextAsset; there is no other kind of resource.
public sealed class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(StandIn.ResourcesPath, path) + ".xml";
        return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
    }
}

// Nothing is printed.
public sealed class Debug
{
    public static bool isDebugBuild => false;

    public static void Log(object message) { }
    public static void LogWarning(object message) { }
    public static void LogError(object message) { }
}

// Only the keys that code or settings name, with Unity's values.
public enum KeyCode { None, Tab, Space, E, U, F2, F5, F9 }

public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class HideInInspector : Attribute { }

// AddComponent adds the required components first when they are missing.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1;

    public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
    {
        m_Type0 = requiredComponent;
        m_Type1 = requiredComponent2;
    }
}
