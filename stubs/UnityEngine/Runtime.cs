// Stand-in for the Unity engine's runtime services (Time, Application, Screen, Input, Resources, Debug, attributes): keeps state, draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

public sealed class Time
{
    internal static double s_time;
    private static double s_realtime;

    public static float time => (float)s_time;
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float realtimeSinceStartup => (float)s_realtime;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;

    internal static void Advance(float dt)
    {
        frameCount++;
        unscaledDeltaTime = dt;
        deltaTime = dt * timeScale;
        s_time += deltaTime;
        s_realtime += dt;
    }

    internal static void Clear()
    {
        s_time = s_realtime = 0.0;
        deltaTime = unscaledDeltaTime = 0f;
        timeScale = 1f;
        frameCount = 0;
    }
}

public sealed class Application
{
    internal static string s_loadedLevelName = string.Empty;
    internal static int s_loadedLevel;

    public static bool isEditor => false;
    public static bool isPlaying => true;
    public static bool isLoadingLevel => StandIn.s_loading;
    public static int targetFrameRate { get; set; } = -1;
    public static bool runInBackground { get; set; }
    public static string persistentDataPath => StandIn.PersistentDataPath;
    public static string dataPath => Path.GetDirectoryName(Path.GetFullPath(StandIn.ResourcesPath));
    public static string loadedLevelName => s_loadedLevelName;
    public static int loadedLevel => s_loadedLevel;

    // Done at the end of the current frame, or at once outside a frame.
    public static void LoadLevel(string name) => StandIn.LoadLevel(name);
    public static void LoadLevel(int index) => StandIn.LoadLevel(index >= 0 && index < StandIn.s_sceneOrder.Count ? StandIn.s_sceneOrder[index] : string.Empty);
    public static void Quit() => StandIn.QuitRequested = true;

    internal static void Clear()
    {
        s_loadedLevelName = string.Empty;
        s_loadedLevel = 0;
        targetFrameRate = -1;
        runInBackground = false;
    }
}

public sealed class Screen
{
    public static int width { get; private set; } = 1280;
    public static int height { get; private set; } = 720;
    public static bool fullScreen { get; set; }
    public static bool showCursor { get; set; } = true;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
        fullScreen = fullscreen;
    }
}

// Fed through StandIn: PressKey, Click, SetAxis and MousePosition.
public sealed class Input
{
    internal static HashSet<KeyCode> s_next = new HashSet<KeyCode>();
    private static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
    private static HashSet<KeyCode> s_up = new HashSet<KeyCode>();
    internal static Dictionary<string, float> s_nextAxes = new Dictionary<string, float>();
    private static Dictionary<string, float> s_axes = new Dictionary<string, float>();

    public static Vector3 mousePosition => StandIn.MousePosition;
    public static bool anyKeyDown => s_down.Count > 0;
    public static bool anyKey => s_down.Count > 0;

    public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
    public static bool GetKey(KeyCode key) => s_down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
    public static bool GetKeyDown(string name) => GetKeyDown(ToKey(name));
    public static bool GetKey(string name) => GetKey(ToKey(name));
    public static bool GetKeyUp(string name) => GetKeyUp(ToKey(name));
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    public static float GetAxis(string axisName) => s_axes.GetValueOrDefault(axisName);

    // Unity key names: "a", "1", "space", "left shift", "up", "f1"...
    private static KeyCode ToKey(string name)
    {
        if (name.Length == 1 && char.IsDigit(name[0]))
            return KeyCode.Alpha0 + (name[0] - '0');
        if (name == "up" || name == "down" || name == "left" || name == "right")
            name += "arrow";
        return Enum.TryParse(name.Replace(" ", string.Empty), true, out KeyCode key) ? key : KeyCode.None;
    }

    internal static void NextFrame()
    {
        s_up = s_down;
        s_down = s_next;
        s_next = new HashSet<KeyCode>();
        s_axes = s_nextAxes;
        s_nextAxes = new Dictionary<string, float>();
    }

    internal static void Clear()
    {
        s_next.Clear();
        s_down.Clear();
        s_up.Clear();
        s_nextAxes.Clear();
        s_axes.Clear();
    }
}

public class TextAsset : Object
{
    public byte[] bytes { get; internal set; }
    public string text => new StreamReader(new MemoryStream(bytes), true).ReadToEnd();
    public override string ToString() => text;
}

// Reads <StandIn.ResourcesPath>/<path>.<ext>: text files give a TextAsset, .wav/.ogg an AudioClip,
// .png/.jpg a blank Texture2D. The same path gives the same asset until Reset.
public sealed class Resources
{
    private static readonly string[] s_text = { ".xml", ".txt", ".json", ".bytes", ".csv" };
    private static readonly string[] s_audio = { ".wav", ".ogg" };
    private static readonly string[] s_image = { ".png", ".jpg" };
    private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

    public static Object Load(string path) => Load(path, typeof(Object));
    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static void UnloadUnusedAssets() { }
    internal static void UnloadAll() => s_loaded.Clear();

    public static Object Load(string path, Type systemTypeInstance)
    {
        string basePath = Path.Combine(StandIn.ResourcesPath, path);
        foreach (string[] kind in new[] { s_text, s_audio, s_image })
        {
            foreach (string ext in kind)
            {
                string file = basePath + ext;
                if (!File.Exists(file))
                    continue;
                if (!s_loaded.TryGetValue(file, out Object asset) || asset == null)
                {
                    asset = kind == s_text ? new TextAsset { bytes = File.ReadAllBytes(file) } : kind == s_audio ? ReadClip(file) : (Object)new Texture2D(0, 0);
                    asset.name = Path.GetFileName(path);
                    s_loaded[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset))
                    return asset;
            }
        }
        return null;
    }

    // A RIFF WAVE header gives the clip's length; any other file gives a clip of length 0.
    private static AudioClip ReadClip(string file)
    {
        int channels = 0, frequency = 0, blockAlign = 0, dataSize = 0;
        using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
        {
            byte[] head = r.ReadBytes(12);
            if (head.Length == 12 && Encoding.ASCII.GetString(head, 0, 4) == "RIFF" && Encoding.ASCII.GetString(head, 8, 4) == "WAVE")
            {
                while (r.BaseStream.Length - r.BaseStream.Position >= 8)
                {
                    string chunk = Encoding.ASCII.GetString(r.ReadBytes(4));
                    int size = r.ReadInt32();
                    long next = r.BaseStream.Position + size + (size & 1);
                    if (chunk == "fmt ")
                    {
                        r.ReadInt16();
                        channels = r.ReadInt16();
                        frequency = r.ReadInt32();
                        r.ReadInt32();
                        blockAlign = r.ReadInt16();
                    }
                    else if (chunk == "data")
                        dataSize = size;
                    r.BaseStream.Position = next;
                }
            }
        }
        return AudioClip.Create(string.Empty, blockAlign == 0 ? 0 : dataSize / blockAlign, channels, frequency, false);
    }
}

public sealed class Debug
{
    public static bool isDebugBuild => false;

    // Printed only when StandIn.Verbose is set.
    public static void Log(object message) => Write("", message);
    public static void LogWarning(object message) => Write("Warning: ", message);
    public static void LogError(object message) => Write("Error: ", message);
    public static void LogException(Exception exception) => StandIn.Fail(exception);

    private static void Write(string prefix, object message)
    {
        if (StandIn.Verbose)
            Console.WriteLine(prefix + message);
    }
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
    Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
    RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
    LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Delete = 127,
    Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
    KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
    F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
    Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
    RightApple = 309, RightCommand = 309, LeftApple = 310, LeftCommand = 310, LeftWindows = 311, RightWindows = 312,
    AltGr = 313, Help = 315, Print, SysReq, Break, Menu,
    Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
}

public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class SerializeField : Attribute { }
public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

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
