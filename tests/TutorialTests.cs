/*
 * Builds a three-state tutorial item and drives it with GUI messages, key presses and a
 * next-button click, checking step text, panel alpha, object layers, the rock's tween and which
 * key actions reach their handlers. Build must run first: it sets the global tutorial flag,
 * registers one recording handler per action and assembles the item. PressKeys clears
 * m_keysHandled, presses every action and returns the names that got through. Only intro and look
 * get step children; done has none.
 */
using System.Collections.Generic;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using UnityEngine;
using Xunit;

/// <summary>Job 15: a tutorial item whose steps (children named after their states) show text, lift objects,
/// block hotkeys and advance on their trigger or the next button.</summary>
public class TutorialTests : GameTest
{
    /// <summary>
    /// Every action gets a recording handler in Build and is pressed by PressKeys, in this order,
    /// which the asserted lists follow.
    /// </summary>
    private static readonly string[] Actions = { "glowAll", "save", "more" };
    private readonly List<string> m_keysHandled = new List<string>();
    private PacSceneItem m_item;
    private GameObject m_rock, m_cursor;
    private UILabel m_introText, m_lookText;

    /// <summary>
    /// Makes a child named after the state, bound to it by ItemGraphic, with a panel that starts at
    /// alpha 0; the test expects alpha 1 once the step shows. The step's Text label comes back
    /// through text.
    /// </summary>
    private TutorialStateHandler Step(string state, TutorialStateHandler.StateType type, out UILabel text)
    {
        TutorialStateHandler step = Child<TutorialStateHandler>(m_item.gameObject, state);
        step.gameObject.AddComponent<ItemGraphic>().StateID = state;
        step.gameObject.AddComponent<UIPanel>().alpha = 0f;
        step.gameObject.AddComponent<FadingPanel>();
        step.state = type;
        text = Child<UILabel>(step.gameObject, "Text");
        return step;
    }

    private void Build(string tutorialActive)
    {
        SaveSystem.Instance.SetGlobalState("SG_tutorial_active", tutorialActive);
        LoadData();
        foreach (string action in Actions)
        {
            KeyConfig.Instance.AddHandler(action, (name, key) => m_keysHandled.Add(name));
        }
        foreach (string tag in new[] { "Cursor", "TextBox", "OptionsGear" })
        {
            // The tag objects start on layer 8, the layer the cursor is expected back on once no
            // step is shown.
            new GameObject(tag) { tag = tag, layer = 8 };
        }
        m_cursor = GameObject.Find("Cursor");
        m_rock = new GameObject("Rock");
        GameObject go = new GameObject("Tutorial");
        // The object stays inactive until its states and steps exist, so Unity defers the item's
        // Awake and OnEnable until then.
        go.SetActive(false);
        m_item = go.AddComponent<PacSceneItem>();
        m_item.ID = "tutorial";
        foreach (string id in new[] { "intro", "look", "done" })
        {
            m_item.States.Add(new ItemState { ID = id, Name = id, Description = "Text of " + id });
        }
        TutorialStateHandler intro = Step("intro", TutorialStateHandler.StateType.First, out m_introText);
        intro.SceneObjects.Add(m_rock);
        intro.AvailableHotkeys.Add("save");
        // Intro should move to look when guiMapOpened is posted while the item is in intro.
        intro.UIEventStateChangeTrigger = "guiMapOpened";
        intro.StateBeforeUIEvent = "intro";
        intro.StateAfterUIEvent = "look";
        Child<TutorialNextButtonHandler>(Step("look", TutorialStateHandler.StateType.Last, out m_lookText).gameObject, "Next");
        go.SetActive(true);
    }

    private List<string> PressKeys()
    {
        m_keysHandled.Clear();
        foreach (string action in Actions)
        {
            Press(action, 0.02f);
        }
        return m_keysHandled;
    }

    [Fact]
    public void StepsShowTextLiftTheirObjectsBlockHotkeysAndAdvance()
    {
        Build("true");
        StandIn.Step(0.02f);
        // The first post still leaves the item in intro; only the second one, at the next step, is
        // expected to advance it.
        GuiManager.Instance.Post("guiMapOpened");
        StandIn.Run(1f);
        Assert.Equal("intro", m_item.CurrentState.ID);
        Assert.Equal("Text of intro", m_introText.text);
        Assert.Equal(1f, m_introText.transform.parent.GetComponent<UIPanel>().alpha);
        // While intro shows, its scene object and the cursor are expected on layer 10.
        Assert.Equal(10, m_rock.layer);
        Assert.Equal(10, m_cursor.layer);
        Assert.True(m_rock.GetComponent<TweenScale>().enabled);
        // Save passes because intro lists it, and more also gets through, but glowAll is expected
        // to be blocked.
        Assert.Equal(new[] { "save", "more" }, PressKeys());

        GuiManager.Instance.Post("guiMapOpened");
        StandIn.Run(1f);
        Assert.Equal("look", m_item.CurrentState.ID);
        Assert.Equal("Text of look", m_lookText.text);
        Assert.Equal(0, m_rock.layer);
        Assert.Null(m_rock.GetComponent<TweenScale>());
        // Look lists no hotkeys, so save is now blocked too.
        Assert.Equal(new[] { "more" }, PressKeys());

        Click(m_item.GetComponentInChildren<TutorialNextButtonHandler>());
        StandIn.Run(1f);
        Assert.Equal("done", m_item.CurrentState.ID);
        // Done has no step, so the cursor returns to layer 8 and every action passes.
        Assert.Equal(8, m_cursor.layer);
        Assert.Equal(Actions, PressKeys());
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void WithTheTutorialOffNothingHappens()
    {
        Build("false");
        StandIn.Run(1f);
        GuiManager.Instance.Post("guiMapOpened");
        StandIn.Run(1f);
        Assert.Equal("intro", m_item.CurrentState.ID);
        // With the flag false, no step text is filled in and no layers change.
        Assert.Equal(string.Empty, m_introText.text);
        Assert.Equal(0, m_rock.layer);
        Assert.Equal(8, m_cursor.layer);
        Assert.Equal(Actions, PressKeys());
    }
}
