/*
 * Tests the two-step new-game dialog: a Type window with Normal and Classic boxes, and a Classic
 * window with Easy, Medium, Hard and IronMan boxes. BuildDialog and Window build it from the
 * public fields of each window class, and SaveLoadTests reuses them. The constructor loads the
 * game data, counts EventNewGameStarted events and shows the dialog. Tests then send click
 * messages, run frames so the panels can fade, and check the body texts, the SaveSystem difficulty
 * and iron-man flag, the start count and the loaded scene.
 */
using System;
using System.Reflection;
using PAC.EventSystem;
using PAC.GUI.Objects;
using PAC.Save;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Utility;
using UnityEngine;
using Xunit;

// Job 3: the new-game dialog built as its scene holds it, driven by NGUI click messages.
public class NewGameTests : GameTest
{
    /// <summary>
    /// Built and shown once per test by the constructor; m_started counts EventNewGameStarted, and
    /// the tests expect 1 after a start and 0 after a full cancel.
    /// </summary>
    private readonly NewGameDialogController m_dialog;
    private int m_started;

    public NewGameTests()
    {
        // Text and the settings read later depend on the strings and settings that LoadData
        // initialises.
        LoadData();
        EventManager.Instance.Subscribe<EventNewGameStarted>(e => m_started++);
        m_dialog = BuildDialog();
        m_dialog.Show();
        // One second of frames lets the show fade finish before a test clicks anything.
        StandIn.Run(1f);
    }

    // A window as its scene holds it: each label, button and checkbox field is a child object over its NGUI widget.
    internal static T Window<T>(GameObject parent, string name, params Type[] components) where T : Component
    {
        T window = Node(parent, name, components).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            Type type = field.FieldType;
            // Each field of type PacLabel, PacCheckbox or PacButton gets a child object named
            // after the field, holding UILabel, UICheckbox or UIButton plus the Pac component; for
            // example, field Easy becomes child "Easy" with UICheckbox and PacCheckbox. Fields of
            // other types get nothing.
            Type widget = type == typeof(PacLabel) ? typeof(UILabel) : type == typeof(PacCheckbox) ? typeof(UICheckbox) : typeof(UIButton);
            if (type == typeof(PacLabel) || type == typeof(PacCheckbox) || type == typeof(PacButton))
            {
                field.SetValue(window, Node(window.gameObject, field.Name, widget).AddComponent(type));
            }
        }
        return window;
    }

    // The boxes of a step form a radio group: choosing one unchecks the other.
    private static void Choose(PacCheckbox from, PacCheckbox to)
    {
        Click(from);
        Click(to);
    }

    // Inactive until shown; the Classic step is not among the panels that fade with the dialog.
    internal static NewGameDialogController BuildDialog()
    {
        GameObject root = Node(null, "NewGameDialog");
        root.SetActive(false);
        NewGameDialogController dialog = root.AddComponent<NewGameDialogController>();
        dialog.type = Window<GameTypeWindow>(root, "Type", typeof(UIPanel));
        dialog.classic = Window<ClassicWindow>(root, "Classic", typeof(UIPanel));
        // Normal and Easy are the defaults; Choose calls in the tests always start by leaving one
        // of these two.
        dialog.type.Normal.GetComponent<UICheckbox>().startsChecked = true;
        dialog.classic.Easy.GetComponent<UICheckbox>().startsChecked = true;
        dialog.FaderPanels.Add(dialog.type);
        return dialog;
    }

    private static string Text(string id)
    {
        return DefaultStringGenerator.Instance.GetMessage(id, string.Empty);
    }

    /// <summary>
    /// Moves to the Classic step and runs 1.5 seconds so the Type window has faded out and the
    /// Classic window in, which the asserts confirm before any caller goes on.
    /// </summary>
    private void OpenClassicStep()
    {
        Choose(m_dialog.type.Normal, m_dialog.type.Classic);
        Click(m_dialog.type.OkButton);
        StandIn.Run(1.5f);
        Assert.Equal(0f, m_dialog.type.Alpha);
        Assert.Equal(1f, m_dialog.classic.Alpha);
    }

    [Fact]
    public void NormalAndOk_StartsCasualGameInTheFirstScene()
    {
        // An iron-man box checked on a Classic step that was cancelled does not carry over.
        OpenClassicStep();
        // Iron man is checked and the step cancelled; back on the Type step, Normal is chosen
        // again and confirmed.
        Click(m_dialog.classic.IronMan);
        Click(m_dialog.classic.CancelButton);
        StandIn.Run(1.5f);
        Choose(m_dialog.type.Classic, m_dialog.type.Normal);
        Click(m_dialog.type.OkButton);
        StandIn.Run(2f);

        // The test expects the Normal path to save difficulty "Casual", leave iron man off and set
        // the tutorial global state to the string "false".
        Assert.Equal("Casual", SaveSystem.Instance.Data.Difficulty);
        Assert.False(SaveSystem.Instance.Data.IronManMode);
        Assert.Equal("false", SaveSystem.Instance.GetGlobalState("SG_tutorial_active").Value);
        Assert.Equal(1, m_started);
        // The expected scene is whatever the "Game.FirstScene" setting names.
        Assert.Equal(SettingsManager.Instance.GetSetting<StringSetting>("Game.FirstScene").Value, Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void BodyTextFollowsTheCheckedBox_CancelStepsBackThenClosesWithNoGame()
    {
        Assert.Equal(Text("def_newgame_experience_normal"), m_dialog.type.Body.Text);
        OpenClassicStep();
        Assert.Equal(Text("def_newgame_experience_classic"), m_dialog.type.Body.Text);
        ClassicWindow classic = m_dialog.classic;
        Assert.Equal(Text("def_newgame_classic_easy"), classic.Body.Text);
        Choose(classic.Easy, classic.Hard);
        Click(classic.IronMan);
        // The body is the difficulty text with the iron-man text appended directly while that box
        // is checked: Hard plus iron man, then Medium plus iron man, and unchecking drops the
        // suffix, leaving Medium alone.
        Assert.Equal(Text("def_newgame_classic_hard") + Text("def_newgame_classic_ironman"), classic.Body.Text);
        Choose(classic.Hard, classic.Medium);
        Assert.Equal(Text("def_newgame_classic_medium") + Text("def_newgame_classic_ironman"), classic.Body.Text);
        Click(classic.IronMan);
        Assert.Equal(Text("def_newgame_classic_medium"), classic.Body.Text);

        // Cancel on the Classic step swaps the fades back to the Type step.
        Click(classic.CancelButton);
        StandIn.Run(1.5f);
        Assert.Equal(0f, classic.Alpha);
        Assert.Equal(1f, m_dialog.type.Alpha);
        // Cancel on the Type step is expected to deactivate the whole dialog and start no game.
        Click(m_dialog.type.CancelButton);
        StandIn.Run(1f);
        Assert.False(m_dialog.gameObject.activeSelf);
        Assert.Equal(0, m_started);
        Assert.Empty(StandIn.Errors);
    }

    [Theory]
    [InlineData("Easy", false)]
    [InlineData("Medium", true)]
    public void ClassicOk_StartsTheChosenDifficulty(string difficulty, bool ironMan)
    {
        OpenClassicStep();
        ClassicWindow classic = m_dialog.classic;
        // The checkbox field named by the difficulty is read by reflection, so "Medium" selects
        // classic.Medium; for "Easy" both clicks land on the box that is already checked, and Easy
        // is still expected.
        Choose(classic.Easy, (PacCheckbox)typeof(ClassicWindow).GetField(difficulty).GetValue(classic));
        if (ironMan)
        {
            Click(classic.IronMan);
        }
        // A second OK, as from an impatient player, is ignored.
        Click(classic.OkButton);
        Click(classic.OkButton);
        StandIn.Run(2f);

        Assert.Equal(difficulty, SaveSystem.Instance.Data.Difficulty);
        Assert.Equal(ironMan, SaveSystem.Instance.Data.IronManMode);
        Assert.Equal(1, m_started);
    }
}
