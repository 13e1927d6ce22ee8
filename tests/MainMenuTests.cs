/*
 * Drives the main menu scene by clicks. A registered builder rebuilds the menu, its dialogs and
 * its music each time "MainMenu" loads. m_builds counts those builds so a test can see the menu
 * being reloaded, and m_menu always points at the latest one. Tests cover button modes while the
 * menu fades in and while each dialog is open. They also cover Resume and Load visibility set by
 * saved games, options volume saving, and the reload after the credits.
 */
using System.IO;
using PAC.EventSystem;
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.GUI.Windows;
using PAC.GUI.Windows.Events;
using PAC.Save;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Sound;
using UnityEngine;
using Xunit;
using static NewGameTests;

// Job 2: the main menu scene (menu, six buttons, its dialogs, the menu music), driven by NGUI click messages.
public class MainMenuTests : GameTest
{
    private MainMenu m_menu;
    private int m_builds;

    public MainMenuTests()
    {
        // LoadData and BuildDialog come from NewGameTests through the static using.
        LoadData();
        StandIn.RegisterScene("MainMenu", () =>
        {
            m_builds++;
            m_menu = Window<MainMenu>(null, "Menu", typeof(UIPanel), typeof(FadingPanel));
            m_menu.NewGameDialog = BuildDialog();
            m_menu.OptionsDialog = Window<OptionsDialog>(null, "Options");
            Node(m_menu.OptionsDialog.gameObject, "Options.MusicVolume", typeof(UIScrollBar));
            m_menu.ShutDownDialog = Window<ShutDownDialog>(null, "ShutDown");
            // The options and shutdown dialogs start inactive. The new game dialog stays as
            // BuildDialog leaves it.
            m_menu.OptionsDialog.gameObject.SetActive(false);
            m_menu.ShutDownDialog.gameObject.SetActive(false);
            Node(null, "Music", typeof(MainMenuMusic));
        });
    }

    private void OpenMenu()
    {
        Application.LoadLevel("MainMenu");
        StandIn.Step(0.1f);
    }

    // Clicks, lets a second pass, then checks the mode of all six menu buttons.
    private void ClickAndExpect(PacButton button, PacButton.ButtonMode mode)
    {
        Click(button);
        StandIn.Run(1f);
        Expect(mode);
    }

    private void Expect(PacButton.ButtonMode mode)
    {
        Assert.All(new[] { m_menu.ResumeButton, m_menu.LoadGameButton, m_menu.NewButton, m_menu.OptionsButton, m_menu.CreditsButton, m_menu.QuitButton }, b => Assert.Equal(mode, b.Mode));
    }

    /// <summary>
    /// Loads the scene, starts a game at the given difficulty and saves it under id. It then sets
    /// the .pac file's write time back by hoursAgo so the tests control which save counts as
    /// newest.
    /// </summary>
    private static void SaveGameIn(string id, string scene, string difficulty, int hoursAgo)
    {
        Application.LoadLevel(scene);
        SaveSystem.Instance.NewGame(difficulty, false);
        SaveSystem.Instance.Data.CurrentSceneID = scene;
        SaveSystem.Instance.Save(new GameSave { ID = id });
        File.SetLastWriteTime(Path.Combine(SaveManager.Instance.SavePath, id + ".pac"), System.DateTime.Now.AddHours(-hoursAgo));
    }

    [Fact]
    public void ButtonsWaitForTheFadeIn_NoSaveHidesResumeAndLoad()
    {
        OpenMenu();
        Assert.True(SoundManager.Instance.GetLoadedClip("title").isPlaying);
        Click(m_menu.NewButton);
        StandIn.Run(0.5f);
        // A click at 0.5 s, during the fade-in, does nothing. Every button is still disabled and
        // the dialog stays closed.
        Expect(PacButton.ButtonMode.DISABLED);
        Assert.False(m_menu.NewGameDialog.gameObject.activeSelf);

        StandIn.Run(0.5f);
        Expect(PacButton.ButtonMode.OUTAWAY);
        Assert.Equal(1f, m_menu.GetComponent<UIPanel>().alpha);
        // With no saves, Resume and Load stay hidden.
        Assert.False(m_menu.ResumeButton.gameObject.activeSelf);
        Assert.False(m_menu.LoadGameButton.gameObject.activeSelf);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void Saves_ShowResumeAndLoad_ResumeLoadsTheNewestTheQuicksaveToo()
    {
        SaveGameIn("Cellar", "Cellar", "Easy", 2);
        SaveGameIn("Quicksave", "Tower", "Hard", 1);
        // The current game becomes Casual, which matches neither save. Resume must therefore
        // restore the saved scene and difficulty.
        SaveSystem.Instance.NewGame("Casual", false);
        int loaded = 0, loadDialogs = 0;
        EventManager.Instance.Subscribe<GameLoaded>(e => loaded++);
        GuiManager.Instance.AddHandler(GuiMessages.ShowLoadDialog, () => loadDialogs++);
        OpenMenu();
        StandIn.Run(1.5f);
        Assert.True(m_menu.ResumeButton.gameObject.activeSelf);
        Assert.True(m_menu.LoadGameButton.gameObject.activeSelf);

        Click(m_menu.LoadGameButton);
        Assert.Equal(1, loadDialogs);
        Click(m_menu.ResumeButton);
        StandIn.Run(2f);

        // The quicksave, written 1 h ago, is newer than Cellar at 2 h. Resume therefore loads
        // Tower on Hard and raises one GameLoaded, and the title music stops.
        Assert.Equal("Tower", Application.loadedLevelName);
        Assert.Equal("Hard", SaveSystem.Instance.Data.Difficulty);
        Assert.Equal(1, loaded);
        Assert.False(SoundManager.Instance.GetLoadedClip("title").isPlaying);
    }

    [Fact]
    public void EachDialog_DisablesTheButtonsUntilItCloses()
    {
        OpenMenu();
        StandIn.Run(1.5f);
        ClickAndExpect(m_menu.NewButton, PacButton.ButtonMode.DISABLED);
        // The cancel button is reached through the dialog's type field.
        ClickAndExpect(((NewGameDialogController)m_menu.NewGameDialog).type.CancelButton, PacButton.ButtonMode.OUTAWAY);

        ShutDownDialog shutDown = (ShutDownDialog)m_menu.ShutDownDialog;
        ClickAndExpect(m_menu.QuitButton, PacButton.ButtonMode.DISABLED);
        ClickAndExpect(shutDown.CancelButton, PacButton.ButtonMode.OUTAWAY);
        Assert.False(StandIn.QuitRequested);
        Click(m_menu.QuitButton);
        // Only confirming in the shutdown dialog asks the application to quit.
        Click(shutDown.ConfirmButton);
        Assert.True(StandIn.QuitRequested);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void Options_CloseSavesTheVolumeThatTheReappliedMenuMusicPlaysAt()
    {
        int closing = 0, saved = 0;
        EventManager.Instance.Subscribe<OptionsWindowClosing>(e => closing++);
        EventManager.Instance.Subscribe<SettingsSavedEvent>(e => saved++);
        OpenMenu();
        StandIn.Run(1.5f);
        OptionsDialog options = (OptionsDialog)m_menu.OptionsDialog;
        ClickAndExpect(m_menu.OptionsButton, PacButton.ButtonMode.DISABLED);
        options.GetComponentInChildren<UIScrollBar>().scrollValue = 0.25f;
        ClickAndExpect(options.CloseButton, PacButton.ButtonMode.OUTAWAY);
        // The 0.25 set on the scroll bar is stored when the dialog closes, with exactly one save
        // and one closing event. The title music then plays at that volume.
        Assert.Equal(0.25f, SettingsManager.Instance.GetSetting<FloatSetting>("Options.MusicVolume").Value);
        Assert.Equal(1, saved);
        Assert.Equal(1, closing);
        AudioSource title = SoundManager.Instance.GetLoadedClip("title").Source;
        Assert.True(title.isPlaying);
        Assert.Equal(0.25f, title.volume);
    }

    [Fact]
    public void Credits_PlayThenReloadTheMenu()
    {
        OpenMenu();
        StandIn.Run(1.5f);
        ClickAndExpect(m_menu.CreditsButton, PacButton.ButtonMode.DISABLED);
        Assert.True(SoundManager.Instance.GetLoadedClip("CinematicCredits").isPlaying);
        StandIn.Run(6f);
        // About 7 s after the click the credits are still running on the first build. By 9 s the
        // menu has been built again.
        Assert.Equal(1, m_builds);

        StandIn.Run(2f);
        Assert.Equal(2, m_builds);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }
}
