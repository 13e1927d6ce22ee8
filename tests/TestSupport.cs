using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts on a fresh engine stand-in and fresh framework singletons,
/// with the project's Resources folder and a save folder of its own.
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
}
