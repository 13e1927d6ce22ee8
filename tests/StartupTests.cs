using System.Collections.Generic;
using PAC.EventSystem;
using PAC.Input;
using PAC.Main;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Sound;
using PAC.Utility;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
    private const float Frame = 1f / 30f;

    private static void StartGame()
    {
        new GameObject("GameSetup").AddComponent<GameSetup>();
        StandIn.Step(Frame);
    }

    [Fact]
    public void GameSetupPlaysTheIntroThenLoadsTheMainMenu()
    {
        List<string> events = new List<string>();
        int built = 0;
        StandIn.RegisterScene("MainMenu", () => built++);
        EventManager.Instance.Subscribe<ActionCompletedEvent>(e => events.Add("completed"));
        EventManager.Instance.Subscribe<SceneChangeStartedEvent>(e => events.Add("started " + Application.loadedLevelName));
        EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(e => events.Add("complete " + Application.loadedLevelName));

        StartGame();
        ISoundClip intro = SoundManager.Instance.GetLoadedClip("CinematicLogoIntro");
        Assert.True(intro.isPlaying);
        Assert.Equal(0.9f, intro.Source.volume, 3);
        Assert.Equal(0.8f, SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.ByTag, "sfx")[0].VolumeModifier);
        Assert.All(SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.ByTag, "music"), c => Assert.Equal(0.6f, c.VolumeModifier));
        Assert.Equal(1280, Screen.width);
        Assert.Equal(3, StatManager.Instance.Achievements.Count);

        StandIn.Run(3.8f, Frame);
        Assert.Empty(events);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        StandIn.Run(0.5f, Frame);

        Assert.False(intro.isPlaying);
        Assert.Equal(1, built);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(new[] { "completed", "started ", "complete MainMenu" }, events);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void WhileHotkeysAreBlockedOnlyTheAllowedActionsReachTheirHandlers()
    {
        StartGame();
        List<string> pressed = new List<string>();
        KeyConfig.Instance.AddHandler("save", (action, key) => pressed.Add(action + ":" + key));
        KeyConfig.Instance.AddHandler("more", (action, key) => pressed.Add(action + ":" + key));
        KeyConfig.Instance.BlockHotkeys("Tutorial", new List<string> { "more", "save" });
        KeyConfig.Instance.BlockHotkeys("Dialog", new List<string> { "more" });

        StandIn.PressKey(KeyCode.F5);
        StandIn.PressKey(KeyCode.Space);
        StandIn.Step(Frame);
        Assert.Equal(new[] { "more:Space" }, pressed);

        KeyConfig.Instance.ClearBlock("Dialog");
        KeyConfig.Instance.ClearBlock("Tutorial");
        KeyConfig.Instance.RemoveHandler("more");
        StandIn.PressKey(KeyCode.F5);
        StandIn.PressKey(KeyCode.Space);
        StandIn.Step(Frame);
        Assert.Equal(new[] { "more:Space", "save:F5" }, pressed);
    }

    [Fact]
    public void StringsComeFromTheDataElseFromTheirDefaults()
    {
        StartGame();
        DefaultStringGenerator strings = DefaultStringGenerator.Instance;
        Assert.Equal("Game saved.", strings.GetMessage(DefaultStringGenerator.GAME_SAVED, string.Empty));
        Assert.Equal(" Iron man: one save, no quick save or load.", strings.GetMessage("def_newgame_classic_ironman", string.Empty));
        Assert.Equal("fallback", strings.GetMessage("no_such_message", "fallback"));
        Assert.Equal("Use", strings.GetCommandString(CommandType.Use));
        Assert.Equal("Null", strings.GetCommandString(CommandType.Null));
        Assert.Equal("not in the data", PacLocalization.Instance.GetUnkeyed("not in the data"));
        Assert.Equal("Intro", SettingsManager.Instance.GetSetting<StringSetting>("Game.FirstScene").Value);
        Assert.Null(SettingsManager.Instance.GetSetting<FloatSetting>("Game.FirstScene"));
    }

    [Fact]
    public void ALaterFadeTakesOverAndMenuAudioReplacesTheLast()
    {
        StartGame();
        SoundManager sounds = SoundManager.Instance;
        Assert.False(sounds.isClipAlreadyLoaded("staff_loop_1"));
        Assert.Null(sounds.LoadClip("no_such_clip"));

        sounds.FadeClip("staff_loop_1", 0.5f, 3f, false);
        ISoundClip loop = sounds.GetLoadedClip("staff_loop_1");
        Assert.True(loop.isPlaying);
        StandIn.Run(1.5f, Frame);
        Assert.Equal(0.25f * 0.8f, loop.Source.volume, 2);
        sounds.FadeClip("staff_loop_1", 0f, 1f, true);
        StandIn.Run(1f, Frame);
        Assert.Equal(0f, loop.Source.volume, 3);
        Assert.False(loop.isPlaying);

        sounds.Play("staff_blast", 0.5f, false);
        Assert.Equal(0.4f, sounds.GetLoadedClip("staff_blast").Source.volume, 3);

        SceneAudioManager.Instance.SetMenuAudio(new List<SceneAudio> { new SceneAudio("title", 1f, false) });
        SceneAudioManager.Instance.SetMenuAudio(new List<SceneAudio> { new SceneAudio("retro_title", 0.5f, true) });
        Assert.False(sounds.GetLoadedClip("title").isPlaying);
        Assert.True(sounds.GetLoadedClip("retro_title").isPlaying);
        Assert.True(sounds.GetLoadedClip("retro_title").Source.loop);
        Assert.Equal(0.3f, sounds.GetLoadedClip("retro_title").Source.volume, 3);
    }

    [Fact]
    public void UnlockedAchievementsAreKeptInTheSaveFolder()
    {
        StartGame();
        Assert.False(StatManager.Instance.IsUnlocked("ach_first_steps"));
        StatManager.Instance.Unlock("ach_first_steps");
        StatManager.Instance.LoadStats();
        Assert.True(StatManager.Instance.IsUnlocked("ach_first_steps"));
        Assert.False(StatManager.Instance.IsUnlocked("ach_iron_will"));
    }
}
