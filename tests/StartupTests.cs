/*
 * Tests start-up through GameSetup, stepping frames at 30 per second. After one frame it expects
 * the intro clip playing, sound volumes set, a screen width of 1280 and three achievements. The
 * event subscribers log each scene and transition event together with the level loaded at that
 * moment. No event may fire in the first 3.8 seconds; within the next half second the main menu
 * must be built once, and the log must show the exact order of the events.
 */
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.Main;
using PAC.Sound;
using PAC.TransitionSystem;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
    /// <summary>
    /// One frame at 30 frames per second.
    /// </summary>
    private const float Frame = 1f / 30f;

    [Fact]
    public void GameSetupPlaysTheIntroThenLoadsTheMainMenu()
    {
        List<string> events = new List<string>();
        int built = 0;
        // Counts how many times the "MainMenu" scene is built.
        StandIn.RegisterScene("MainMenu", () => built++);
        EventManager.Instance.Subscribe<ActionCompletedEvent>(e => events.Add("completed"));
        // Each entry records the loaded level when its event fires, so the log shows the name
        // changing between "ready" and "complete".
        EventManager.Instance.Subscribe<SceneChangeStartedEvent>(e => events.Add("started " + Application.loadedLevelName));
        EventManager.Instance.Subscribe<TransitionReadyEvent>(e => events.Add("ready " + Application.loadedLevelName));
        EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(e => events.Add("complete " + Application.loadedLevelName));
        EventManager.Instance.Subscribe<TransitionCompleteEvent>(e => events.Add("transitioned " + built));

        new GameObject("GameSetup").AddComponent<GameSetup>();
        StandIn.Step(Frame);
        ISoundClip intro = SoundManager.Instance.GetLoadedClip("CinematicLogoIntro");
        Assert.True(intro.isPlaying);
        Assert.Equal(0.9f, intro.Source.volume, 3);
        Assert.Equal(0.8f, SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.ByTag, "sfx")[0].VolumeModifier);
        Assert.All(SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.ByTag, "music"), c => Assert.Equal(0.6f, c.VolumeModifier));
        Assert.Equal(1280, Screen.width);
        Assert.Equal(3, StatManager.Instance.Achievements.Count);

        // Still during the intro: no events and no level loaded.
        StandIn.Run(3.8f, Frame);
        Assert.Empty(events);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        // The next half second covers the end of the intro and the scene change.
        StandIn.Run(0.5f, Frame);

        Assert.False(intro.isPlaying);
        Assert.Equal(1, built);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // "started " and "ready " end in an empty name because no level was loaded yet, and the
        // transition completes after the single build.
        Assert.Equal(new[] { "completed", "started ", "ready ", "complete MainMenu", "transitioned 1" }, events);
        Assert.Empty(StandIn.Errors);
    }
}
