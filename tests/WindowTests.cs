using PAC.GUI;
using PAC.Main;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 19, the small windows: YorickWindow's hint panel, the timed show of a named panel, TweeningWindow's tweens.
/// </summary>
public class WindowTests : GameTest
{
    private PanelDisabler BuildYorick()
    {
        GameObject go = new GameObject("YorickWindow");
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        YorickWindow window = go.AddComponent<YorickWindow>();
        window.m_disabler = TextTests.Child<PanelDisabler>(go, "yorick");
        window.m_disabler.gameObject.AddComponent<UIPanel>();
        TextTests.Child<UISprite>(window.m_disabler.gameObject, "HintButton");
        go.SetActive(true);
        StandIn.Step(0.02f);
        return window.m_disabler;
    }

    [Fact]
    public void YorickWindowShowsItsHintPanelOnShowHintButton()
    {
        PanelDisabler disabler = BuildYorick();
        GameObject hint = disabler.transform.GetChild(0).gameObject;
        Assert.Equal(0f, disabler.Alpha);
        Assert.False(hint.activeSelf);
        GuiManager.Instance.Post(GuiMessages.ShowHintButton);
        Assert.Equal(1f, disabler.GetComponent<UIPanel>().alpha);
        Assert.True(hint.activeSelf);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void ForceShowUIObjectTimedShowsTheNamedPanelForItsSeconds()
    {
        PanelDisabler disabler = BuildYorick();
        GuiManager.Instance.Post(GuiMessages.ForceShowUIObjectTimed, "other", 4f);
        StandIn.Run(1f);
        Assert.Equal(0f, disabler.Alpha);
        GuiManager.Instance.Post(GuiMessages.ForceShowUIObjectTimed, "yorick", 4f);
        StandIn.Run(3f);
        Assert.Equal(1f, disabler.Alpha);
        StandIn.Run(2f);
        Assert.Equal(0f, disabler.Alpha);
        Assert.False(disabler.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TweeningWindowTweensToItsPositionOnShowAndBackOnHide()
    {
        GameObject go = new GameObject("Window");
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        TweeningWindow window = go.AddComponent<TweeningWindow>();
        window.TweenToPosition = new Vector3(0f, 5f, 0f);
        window.TweenDuration = 0.5f;
        go.transform.position = new Vector3(2f, 0f, 0f);
        go.SetActive(true);
        StandIn.Step(0.02f);
        window.Show();
        StandIn.Run(0.25f);
        Assert.InRange(go.transform.position.y, 1f, 4f);
        StandIn.Run(0.5f);
        Assert.Equal(new Vector3(0f, 5f, 0f), go.transform.position);
        window.Hide();
        StandIn.Run(1f);
        Assert.Equal(new Vector3(2f, 0f, 0f), go.transform.position);
        Assert.Empty(StandIn.Errors);
    }
}
