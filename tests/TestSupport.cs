using System;
using System.IO;
using System.Reflection;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.Input;
using PAC.Main;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Sound;
using PAC.Sound.Serializables;
using PAC.Utility;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts on a fresh engine stand-in and fresh framework singletons,
/// with the project's Resources folder and a save folder of its own. Below, the builders the tests share.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder;

    protected GameTest()
    {
        StandIn.Reset();
        foreach (Type type in typeof(PAC.Main.PacBase).Assembly.GetTypes())
        {
            FieldInfo field = type.GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (field != null && !type.ContainsGenericParameters)
            {
                field.SetValue(null, null);
            }
        }
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "PAC.slnx")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        StandIn.ResourcesPath = Path.Combine(dir, "Resources");
        SaveFolder = Path.Combine(Path.GetTempPath(), "pac-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveFolder);
        StandIn.PersistentDataPath = SaveFolder;
    }

    public void Dispose()
    {
        StandIn.Reset();
        Directory.Delete(SaveFolder, true);
    }

    // The data that GameSetup loads at start-up: settings, strings, key bindings, sounds.
    protected static void LoadData()
    {
        SettingsManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SettingsContainer>("Settings"));
        DefaultStringGenerator.Instance.Initialize(GameDataLoader.LoadDataFromResources<MessageContainer>("DefaultStrings"));
        KeyConfig.Instance.Initialize();
        SoundManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SoundContainer>("Sounds"));
    }

    // Presses the key that the settings bind to the action, then runs that many seconds of frames.
    protected static void Press(string action, float seconds = 0.1f)
    {
        StandIn.PressKey(Enum.Parse<KeyCode>(SettingsManager.Instance.GetSetting<KeySetting>("Keys." + action).Value));
        StandIn.Run(seconds);
    }

    // A new object under parent (at the root when null) with these components.
    protected static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent.transform : null;
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    protected static T Child<T>(GameObject parent, string name) where T : Component => Node(parent, name).AddComponent<T>();

    // An item whose states (the first is the initial one) are named "the <id>" and offer Use.
    protected static T Item<T>(string id, params string[] states) where T : PacItem
    {
        T item = new GameObject(id).AddComponent<T>();
        item.ID = id;
        foreach (string state in states)
        {
            item.States.Add(new ItemState { ID = state, Name = "the " + id, Commands = { CommandType.Use } });
        }
        return item;
    }

    // Legacy clips of that length on the object, the first its default; they play only when told.
    protected static GameObject Clips(GameObject go, float length, params string[] names)
    {
        UnityEngine.Animation animation = go.AddComponent<UnityEngine.Animation>();
        animation.playAutomatically = false;
        foreach (string name in names)
        {
            animation.AddClip(new AnimationClip { name = name, length = length }, name);
        }
        animation.clip = animation.GetClip(names[0]);
        return go;
    }

    // NGUI's click message.
    protected static void Click(GameObject go) => go.SendMessage("OnClick");

    protected static void Click(Component target) => Click(target.gameObject);
}
