// The example host: does the engine's part for a run of the game's scripts, from GameSetup to the main menu.
using System;
using System.IO;
using PAC.EventSystem;
using PAC.Main;
using PAC.Sound;
using UnityEngine;

/// <summary>
/// Runs GameSetup with a simulated clock until the MainMenu level loads or 30 s pass, printing each
/// event and cut-scene change it sees, and sets the exit code from the outcome.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Each lookup walks up from its start directory to find a folder holding both Resources
        // and PAC.slnx; the base directory is tried only when the working directory yields null.
        StandIn.ResourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory);
        // CreateDirectory returns the existing folder when it is already there, so every run
        // reuses the same pac-host folder under the temp path.
        StandIn.PersistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pac-host")).FullName;
        Console.WriteLine("Resources: " + StandIn.ResourcesPath);

        // The handlers are subscribed before GameSetup is created, so any event posted once it
        // runs reaches them.
        EventManager.Instance.Subscribe<ActionCompletedEvent>(e => Report("action completed (the cut-scene has ended)"));
        EventManager.Instance.Subscribe<SceneChangeStartedEvent>(e => Report("scene change started"));
        EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(e => Report("scene change complete: " + Application.loadedLevelName));
        new GameObject("GameSetup").AddComponent<GameSetup>();

        bool playing = false;
        while (Application.loadedLevelName != "MainMenu" && Time.time < 30f)
        {
            StandIn.Step(1f / 30f);
            ISoundClip intro = SoundManager.Instance.GetLoadedClip("CinematicLogoIntro");
            // The local playing keeps the last seen state, so only transitions are printed: a clip
            // that plays through is reported once when it starts and once when it ends.
            if (intro != null && intro.isPlaying != playing)
            {
                playing = intro.isPlaying;
                Report("cut-scene CinematicLogoIntro " + (playing ? "started" : "ended"));
            }
        }
        StandIn.Step(1f / 30f);
        Console.WriteLine(Application.loadedLevelName == "MainMenu" ? "MainMenu loaded." : "MainMenu was not loaded in 30 s.");
        // The exit code is 0 only when MainMenu is loaded and StandIn.Errors is empty; otherwise
        // it is 1.
        Environment.ExitCode = Application.loadedLevelName == "MainMenu" && StandIn.Errors.Count == 0 ? 0 : 1;
    }

    private static void Report(string what)
    {
        // The time is right-aligned in six characters with two decimals, so 1.5 prints as "  1.50
        // s  " before the text.
        Console.WriteLine(string.Format("{0,6:0.00} s  {1}", Time.time, what));
    }

    private static string FindResources(string dir)
    {
        // Path.GetDirectoryName returns null above the root, which ends the walk.
        for (; dir != null; dir = Path.GetDirectoryName(dir))
        {
            if (Directory.Exists(Path.Combine(dir, "Resources")) && File.Exists(Path.Combine(dir, "PAC.slnx")))
            {
                return Path.Combine(dir, "Resources");
            }
        }
        return null;
    }
}
