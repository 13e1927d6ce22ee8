/*
 * Covers three small windows: a YorickWindow panel shown for a set time or without end, a
 * TweeningWindow moving relative to its start, and a CommandWindow opened by its message. Each
 * test builds its window from bare objects, posts GuiManager messages or calls Show and Hide, and
 * reads alpha, activity, position or private state.
 */
using System.Reflection;
using PAC.GUI;
using PAC.Main;
using UnityEngine;
using Xunit;

/// <summary>Job 19, the small windows: YorickWindow's panel (hint button, timed show), TweeningWindow, CommandWindow.</summary>
public class WindowTests : GameTest
{
    [Fact]
    public void YorickPanelShowsForItsSecondsAndForGoodOnShowHintButton()
    {
        GameObject go = new GameObject("YorickWindow");
        go.SetActive(false);
        YorickWindow window = go.AddComponent<YorickWindow>();
        // The panel child is named yorick, the name the second timed-show message targets.
        PanelDisabler panel = window.m_disabler = Child<PanelDisabler>(go, "yorick");
        GameObject hint = Child<UISprite>(panel.gameObject, "HintButton").gameObject;
        go.SetActive(true);
        StandIn.Step(0.02f);
        Assert.False(hint.activeSelf);
        GuiManager.Instance.Post(GuiMessages.ForceShowUIObjectTimed, "other", 2f);
        GuiManager.Instance.Post(GuiMessages.ForceShowUIObjectTimed, "yorick", 2f);
        StandIn.Run(1f);
        Assert.Equal(1f, panel.Alpha);
        Assert.True(hint.activeSelf);
        // One second plus two is past the two-second limit, so the panel should have faded out.
        StandIn.Run(2f);
        Assert.Equal(0f, panel.Alpha);
        Assert.False(hint.activeSelf);
        GuiManager.Instance.Post(GuiMessages.ShowHintButton);
        // Three seconds outlasts the timed show, so ShowHintButton is expected to keep the panel
        // up without a limit.
        StandIn.Run(3f);
        Assert.Equal(1f, panel.Alpha);
        Assert.True(hint.activeSelf);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void TweeningWindowTweensToItsPositionOnShowAndBackOnHide()
    {
        GameObject go = new GameObject("Window");
        TweeningWindow window = go.AddComponent<TweeningWindow>();
        window.TweenRelativeToPosition = true;
        window.TweenToPosition = new Vector3(0f, 5f, 0f);
        window.TweenDuration = 0.5f;
        go.transform.position = new Vector3(2f, 0f, 0f);
        StandIn.Step(0.02f);
        window.Show();
        // 0.75 s exceeds the 0.5 s duration; relative to (2,0,0), the offset (0,5,0) gives
        // (2,5,0).
        StandIn.Run(0.75f);
        Assert.Equal(new Vector3(2f, 5f, 0f), go.transform.position);
        window.Hide();
        StandIn.Run(1f);
        Assert.Equal(new Vector3(2f, 0f, 0f), go.transform.position);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void CommandWindowShowsOnItsMessage()
    {
        CommandWindow window = new GameObject("Commands").AddComponent<CommandWindow>();
        // m_state is private to the GuiWindow base, so it is read by reflection.
        FieldInfo state = typeof(GuiWindow).GetField("m_state", BindingFlags.NonPublic | BindingFlags.Instance);
        StandIn.Step(0.02f);
        Assert.Equal(GuiWindow.WindowState.Closed, state.GetValue(window));
        GuiManager.Instance.Post(GuiMessages.ShowCommandsWindow);
        // No frame is stepped after Post, so the window is expected to open as soon as the message
        // is posted.
        Assert.Equal(GuiWindow.WindowState.Open, state.GetValue(window));
    }
}
