/*
 * Tests the text box's writers and its maximised log. Build assembles, while inactive, a label
 * limited to two lines, a writer of the chosen type, the maximised state and the TextBox that
 * links them, then activates it and steps one frame. Tests post ShowItemText and
 * NotifyPlayerInitiatedAction through GuiManager, click the box to page on and run frames. They
 * then read the label's text, the scrolling log, the box's height and whether a panel tagged "Map"
 * is enabled.
 */
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.Main;
using PAC.Utility;
using UnityEngine;
using Xunit;

/// <summary>Job 14: the text box writes ShowItemText messages by pages (normal) or letters (retro) and logs them.</summary>
public class TextTests : GameTest
{
    /// <summary>
    /// Set by Build, which each test calls once before using them.
    /// </summary>
    private GameObject m_root;
    private TextLabel m_label;
    private TextBoxMaximized m_max;

    // The text box as a scene holds it: a label of 10 characters by 2 lines.
    private T Build<T>() where T : TextWriter
    {
        m_root = new GameObject("TextBox");
        // Kept inactive until every reference is assigned, then activated at once.
        m_root.SetActive(false);
        m_label = Child<TextLabel>(m_root, "Text");
        m_label.font = m_label.gameObject.AddComponent<UIFont>();
        m_label.lineWidth = 80;
        m_label.maxLineCount = 2;
        T writer = m_root.AddComponent<T>();
        writer.NormalTextLabel = m_label;
        writer.TextLine = Child<TextLabel>(m_root, "Line");
        writer.TextLine.font = m_label.font;
        writer.NormalTextFader = m_label.gameObject.AddComponent<FadingWidget>();
        writer.FadeTime = 0.1f;
        m_max = m_root.AddComponent<TextBoxMaximized>();
        m_max.MinButton = Child<PacButton>(m_root, "Min").gameObject;
        m_max.ScrollBar = new GameObject("Bar");
        m_max.ScrollFader = Child<PanelDisabler>(m_root, "Scroll");
        m_max.ScrollPanel = m_max.ScrollFader.gameObject.AddComponent<UIDraggablePanel>();
        m_max.ScrollingLabel = Child<UILabel>(m_max.ScrollFader.gameObject, "Log");
        m_max.ScrollingLabel.gameObject.AddComponent<BoxCollider>();
        TextBox box = m_root.AddComponent<TextBox>();
        box.Writer = writer;
        box.HiddenState = m_root.AddComponent<TextBoxHidden>();
        box.MaximizedState = m_max;
        box.MaximizeButton = Child<PacButton>(m_root, "Max");
        box.MinimizeButton = m_max.MinButton.GetComponent<PacButton>();
        m_root.SetActive(true);
        StandIn.Step(0.02f);
        return writer;
    }

    [Fact]
    public void NormalWriterPagesTheMessageAndCarriesItsColour()
    {
        Build<NormalTextWriter>();
        GuiManager.Instance.Post(GuiMessages.ShowItemText, "aaaa bbbb [ff0000]cccc dddd eeee[-] ffff");
        StandIn.Run(0.5f);
        // The first page holds two lines; the colour tag opened on the second line goes on into
        // the next page, where it is written again before "eeee" and closed after it.
        Assert.Equal("aaaa bbbb\n[ff0000]cccc dddd\n", m_label.text);
        Click(m_root);
        StandIn.Run(0.5f);
        Assert.Equal("[ff0000]eeee[-] ffff\n", m_label.text);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void RetroWriterTypesLettersBehindTheQuillAndAClickFlushesThem()
    {
        RetroTextWriter writer = Build<RetroTextWriter>();
        writer.Quill = Child<UISprite>(m_root, "Quill");
        writer.QuillFader = writer.Quill.gameObject.AddComponent<FadingWidget>();
        GuiManager.Instance.Post(GuiMessages.ShowItemText, "hello you and the others");
        // Five frames of 0.02 seconds; at most 8 letters are expected so far.
        StandIn.Run(0.1f, 0.02f);
        int typed = m_label.text.Length;
        float quillX = writer.Quill.transform.localPosition.x;
        Assert.InRange(typed, 1, 8);
        StandIn.Run(0.1f, 0.02f);
        Assert.True(m_label.text.Length > typed);
        Assert.True(writer.Quill.transform.localPosition.x > quillX);
        Click(m_root);
        StandIn.Step(0.02f);
        StandIn.Step(0.02f);
        // After the click and two frames the whole page is shown: only the first two lines, with
        // "the others" left for a later page.
        Assert.Equal("hello you\nand the\n", m_label.text);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void MaximisedBoxListsTheLastTenMessagesNewestFirst()
    {
        Build<NormalTextWriter>();
        // Twelve messages: the log is expected to keep the last ten, m11 down to m2, with a blank
        // line between each.
        for (int i = 0; i < 12; i++)
        {
            GuiManager.Instance.Post(GuiMessages.ShowItemText, "m" + i);
        }
        // While the box is maximised, a draggable panel tagged "Map" is expected to be disabled,
        // and to be enabled again after it is minimised.
        UIDraggablePanel map = new GameObject("Map") { tag = "Map" }.AddComponent<UIDraggablePanel>();
        Click(GameObject.Find("Max"));
        StandIn.Run(1f);
        Assert.Equal("m11\n\nm10\n\nm9\n\nm8\n\nm7\n\nm6\n\nm5\n\nm4\n\nm3\n\nm2", m_max.ScrollingLabel.text);
        // Maximised, the box rises to y 100, and returns to 0 when minimised.
        Assert.Equal(100f, m_root.transform.position.y, 3);
        Assert.False(map.enabled);
        Click(m_max.MinButton);
        StandIn.Run(1f);
        Assert.Equal(string.Empty, m_max.ScrollingLabel.text);
        Assert.Equal(0f, m_root.transform.position.y, 3);
        Assert.True(map.enabled);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void AMessageWaitsForMoreButAPlayersActionDropsWhatWaits()
    {
        Build<NormalTextWriter>();
        // The first message fills two full lines, leaving "eeee" for a second page, and "later"
        // waits behind it.
        GuiManager.Instance.Post(GuiMessages.ShowItemText, "aaaa bbbb cccc dddd eeee");
        GuiManager.Instance.Post(GuiMessages.ShowItemText, "later");
        StandIn.Run(0.5f);
        Assert.Equal("aaaa bbbb\ncccc dddd\n", m_label.text);
        // A player's action drops both the rest of the first message and "later", so "game saved"
        // shows next.
        GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);
        GuiManager.Instance.Post(GuiMessages.ShowItemText, "game saved", true);
        StandIn.Run(0.5f);
        Assert.Equal("game saved\n", m_label.text);
        Click(m_root);
        StandIn.Run(0.5f);
        // The click finds nothing left to show, and the label keeps "game saved".
        Assert.Equal("game saved\n", m_label.text);
    }
}
