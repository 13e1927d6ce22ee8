using System;
using PAC.EventSystem;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.GUI.Objects;
using PAC.Save;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Sound;
using PAC.Sound.Serializables;
using PAC.Utility;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 3: the new-game dialog built as its scene holds it, driven by NGUI click messages.
/// </summary>
public class NewGameTests : GameTest
{
    private readonly NewGameDialogController m_dialog;
    private int m_started;

    public NewGameTests()
    {
        LoadData();
        EventManager.Instance.Subscribe<EventNewGameStarted>(e => m_started++);
        m_dialog = BuildDialog();
        m_dialog.Show();
        StandIn.Run(1f);
    }

    // The data that GameSetup loads at start-up.
    internal static void LoadData()
    {
        SettingsManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SettingsContainer>("Settings"));
        DefaultStringGenerator.Instance.Initialize(GameDataLoader.LoadDataFromResources<MessageContainer>("DefaultStrings"));
        SoundManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SoundContainer>("Sounds"));
    }

    internal static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    internal static T Add<T>(GameObject parent, string name, params Type[] components) where T : Component
    {
        return Node(parent, name, components).AddComponent<T>();
    }

    internal static void Click(Component target)
    {
        target.gameObject.SendMessage("OnClick");
    }

    // The boxes of a step form a radio group: choosing one unchecks the other.
    private static void Choose(PacCheckbox from, PacCheckbox to)
    {
        Click(from);
        Click(to);
    }

    private static PacCheckbox Box(GameObject parent, string name, bool startsChecked)
    {
        GameObject go = Node(parent, name, typeof(UICheckbox));
        go.GetComponent<UICheckbox>().startsChecked = startsChecked;
        return go.AddComponent<PacCheckbox>();
    }

    // The dialog as the menu scene holds it: inactive, the type step and the Classic step on panels of their own.
    internal static NewGameDialogController BuildDialog()
    {
        GameObject root = Node(null, "NewGameDialog");
        root.SetActive(false);
        NewGameDialogController dialog = root.AddComponent<NewGameDialogController>();
        GameObject typeGo = Node(root, "Type", typeof(UIPanel));
        GameTypeWindow type = dialog.type = typeGo.AddComponent<GameTypeWindow>();
        type.Title = Add<PacLabel>(typeGo, "Title", typeof(UILabel));
        type.Body = Add<PacLabel>(typeGo, "Body", typeof(UILabel));
        type.OkButton = Add<PacButton>(typeGo, "Ok");
        type.CancelButton = Add<PacButton>(typeGo, "Cancel");
        type.Normal = Box(typeGo, "Normal", true);
        type.Classic = Box(typeGo, "Classic", false);
        GameObject classicGo = Node(root, "Classic", typeof(UIPanel));
        ClassicWindow classic = dialog.classic = classicGo.AddComponent<ClassicWindow>();
        classic.Title = Add<PacLabel>(classicGo, "Title", typeof(UILabel));
        classic.Body = Add<PacLabel>(classicGo, "Body", typeof(UILabel));
        classic.OkButton = Add<PacButton>(classicGo, "Ok");
        classic.CancelButton = Add<PacButton>(classicGo, "Cancel");
        classic.Easy = Box(classicGo, "Easy", true);
        classic.Medium = Box(classicGo, "Medium", false);
        classic.Hard = Box(classicGo, "Hard", false);
        classic.IronMan = Box(classicGo, "IronMan", false);
        dialog.FaderPanels.Add(type);
        return dialog;
    }

    private static string Text(string id)
    {
        return DefaultStringGenerator.Instance.GetMessage(id, string.Empty);
    }

    private void OpenClassicStep()
    {
        Choose(m_dialog.type.Normal, m_dialog.type.Classic);
        Click(m_dialog.type.OkButton);
        StandIn.Run(1.5f);
    }

    [Fact]
    public void NormalAndOk_StartsCasualGameInTheFirstScene()
    {
        Click(m_dialog.type.OkButton);
        StandIn.Run(2f);

        Assert.Equal("Casual", SaveSystem.Instance.Data.Difficulty);
        Assert.False(SaveSystem.Instance.Data.IronManMode);
        Assert.Equal("false", SaveSystem.Instance.GetGlobalState("SG_tutorial_active").Value);
        Assert.Equal(1, m_started);
        Assert.Equal(SettingsManager.Instance.GetSetting<StringSetting>("Game.FirstScene").Value, Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void BodyText_FollowsTheCheckedBox()
    {
        Assert.Equal(Text("def_newgame_experience_normal"), m_dialog.type.Body.Text);
        Choose(m_dialog.type.Normal, m_dialog.type.Classic);
        Assert.Equal(Text("def_newgame_experience_classic"), m_dialog.type.Body.Text);

        Click(m_dialog.type.OkButton);
        StandIn.Run(1.5f);
        ClassicWindow classic = m_dialog.classic;
        Assert.Equal(0f, m_dialog.type.Alpha);
        Assert.Equal(1f, classic.Alpha);
        Assert.Equal(Text("def_newgame_classic_easy"), classic.Body.Text);
        Choose(classic.Easy, classic.Hard);
        Click(classic.IronMan);
        Assert.Equal(Text("def_newgame_classic_hard") + Text("def_newgame_classic_ironman"), classic.Body.Text);
        Choose(classic.Hard, classic.Medium);
        Assert.Equal(Text("def_newgame_classic_medium") + Text("def_newgame_classic_ironman"), classic.Body.Text);
        Click(classic.IronMan);
        Assert.Equal(Text("def_newgame_classic_medium"), classic.Body.Text);
    }

    [Theory]
    [InlineData("Easy", false)]
    [InlineData("Medium", true)]
    [InlineData("Hard", true)]
    public void ClassicOk_StartsTheChosenDifficulty(string difficulty, bool ironMan)
    {
        OpenClassicStep();
        ClassicWindow classic = m_dialog.classic;
        PacCheckbox box = difficulty == "Hard" ? classic.Hard : difficulty == "Medium" ? classic.Medium : classic.Easy;
        if (box != classic.Easy)
        {
            Choose(classic.Easy, box);
        }
        if (ironMan)
        {
            Click(classic.IronMan);
        }
        Click(classic.OkButton);
        Click(classic.OkButton);
        StandIn.Run(2f);

        Assert.Equal(difficulty, SaveSystem.Instance.Data.Difficulty);
        Assert.Equal(ironMan, SaveSystem.Instance.Data.IronManMode);
        Assert.Equal(1, m_started);
    }

    [Fact]
    public void Cancel_StepsBackThenClosesWithoutAGame()
    {
        OpenClassicStep();
        Click(m_dialog.classic.CancelButton);
        StandIn.Run(1.5f);
        Assert.Equal(0f, m_dialog.classic.Alpha);
        Assert.Equal(1f, m_dialog.type.Alpha);

        Click(m_dialog.type.CancelButton);
        StandIn.Run(1f);

        Assert.False(m_dialog.gameObject.activeSelf);
        Assert.Equal(0, m_started);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }
}
