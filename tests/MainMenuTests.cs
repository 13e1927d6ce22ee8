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

/// <summary>
/// Job 2: the main menu scene (menu, six buttons, its dialogs, the menu music), driven by NGUI click messages.
/// </summary>
public class MainMenuTests : GameTest
{
    private MainMenu m_menu;
    private int m_builds;

    public MainMenuTests()
    {
        LoadData();
        StandIn.RegisterScene("MainMenu", () =>
        {
            m_builds++;
            GameObject go = Node(null, "Menu", typeof(UIPanel), typeof(FadingPanel));
            m_menu = go.AddComponent<MainMenu>();
            m_menu.ResumeButton = Add<PacButton>(go, "Resume");
            m_menu.LoadGameButton = Add<PacButton>(go, "Load");
            m_menu.NewButton = Add<PacButton>(go, "New");
            m_menu.OptionsButton = Add<PacButton>(go, "Options");
            m_menu.CreditsButton = Add<PacButton>(go, "Credits");
            m_menu.QuitButton = Add<PacButton>(go, "Quit");
            m_menu.NewGameDialog = BuildDialog();
            OptionsDialog options = Add<OptionsDialog>(null, "Options");
            Node(options.gameObject, "Options.MusicVolume", typeof(UIScrollBar));
            options.CloseButton = Add<PacButton>(options.gameObject, "Close");
            ShutDownDialog shutDown = Add<ShutDownDialog>(null, "ShutDown");
            shutDown.ConfirmButton = Add<PacButton>(shutDown.gameObject, "Yes");
            shutDown.CancelButton = Add<PacButton>(shutDown.gameObject, "No");
            m_menu.OptionsDialog = options;
            m_menu.ShutDownDialog = shutDown;
            options.gameObject.SetActive(false);
            shutDown.gameObject.SetActive(false);
            Add<MainMenuMusic>(null, "Music");
        });
    }

    private PacButton[] Buttons
    {
        get { return new[] { m_menu.ResumeButton, m_menu.LoadGameButton, m_menu.NewButton, m_menu.OptionsButton, m_menu.CreditsButton, m_menu.QuitButton }; }
    }

    private void OpenMenu()
    {
        Application.LoadLevel("MainMenu");
        StandIn.Step(0.1f);
    }

    private void AssertButtons(PacButton.ButtonMode mode)
    {
        Assert.All(Buttons, b => Assert.Equal(mode, b.Mode));
    }

    private static void SaveGameIn(string scene, string id, string difficulty, int hoursAgo)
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
        AssertButtons(PacButton.ButtonMode.DISABLED);
        Click(m_menu.NewButton);
        StandIn.Run(0.5f);
        Assert.False(m_menu.NewGameDialog.gameObject.activeSelf);

        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.OUTAWAY);
        Assert.Equal(1f, m_menu.GetComponent<UIPanel>().alpha);
        Assert.False(m_menu.ResumeButton.gameObject.activeSelf);
        Assert.False(m_menu.LoadGameButton.gameObject.activeSelf);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void Saves_ShowResumeAndLoad_ResumeLoadsTheNewest()
    {
        SaveGameIn("Cellar", "Old", "Easy", 2);
        SaveGameIn("Tower", "New", "Hard", 1);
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

        Assert.Equal("Tower", Application.loadedLevelName);
        Assert.Equal("Hard", SaveSystem.Instance.Data.Difficulty);
        Assert.Equal(1, loaded);
    }

    [Fact]
    public void EachDialog_DisablesTheButtonsUntilItCloses()
    {
        int closing = 0, saved = 0;
        EventManager.Instance.Subscribe<OptionsWindowClosing>(e => closing++);
        EventManager.Instance.Subscribe<SettingsSavedEvent>(e => saved++);
        OpenMenu();
        StandIn.Run(1.5f);

        Click(m_menu.NewButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.DISABLED);
        Click(((NewGameDialogController)m_menu.NewGameDialog).type.CancelButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.OUTAWAY);

        OptionsDialog options = (OptionsDialog)m_menu.OptionsDialog;
        Click(m_menu.OptionsButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.DISABLED);
        options.GetComponentInChildren<UIScrollBar>().scrollValue = 0.25f;
        Click(options.CloseButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.OUTAWAY);
        Assert.Equal(0.25f, SettingsManager.Instance.GetSetting<FloatSetting>("Options.MusicVolume").Value);
        Assert.Equal(1, saved);
        Assert.Equal(1, closing);

        ShutDownDialog shutDown = (ShutDownDialog)m_menu.ShutDownDialog;
        Click(m_menu.QuitButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.DISABLED);
        Click(shutDown.CancelButton);
        StandIn.Run(1f);
        AssertButtons(PacButton.ButtonMode.OUTAWAY);
        Assert.False(StandIn.QuitRequested);
        Click(m_menu.QuitButton);
        Click(shutDown.ConfirmButton);
        Assert.True(StandIn.QuitRequested);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void Credits_PlayThenReloadTheMenu()
    {
        OpenMenu();
        StandIn.Run(1.5f);
        Click(m_menu.CreditsButton);
        StandIn.Step(0.1f);
        AssertButtons(PacButton.ButtonMode.DISABLED);
        Assert.True(SoundManager.Instance.GetLoadedClip("CinematicCredits").isPlaying);
        StandIn.Run(7f);
        Assert.Equal(1, m_builds);

        StandIn.Run(2f);
        Assert.Equal(2, m_builds);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void MenuMusic_PlaysTheTitleTrackUntilTheMenuGoes()
    {
        OpenMenu();
        ISoundClip title = SoundManager.Instance.GetOrLoadClip("title");
        Assert.True(title.isPlaying);

        Application.LoadLevel("Elsewhere");
        StandIn.Step(0.1f);
        Assert.False(title.isPlaying);
    }
}
