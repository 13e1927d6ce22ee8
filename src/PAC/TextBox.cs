using PAC.GUI;
using PAC.GUI.Objects;
using PAC.Input;
using PAC.Main;
using UnityEngine;

/// <summary>
/// The text box: writes ShowItemText messages through its writer (a player's action drops what waits), keeps them in the maximised state's log,
/// switches between its hidden and maximised states (the writer rests while maximised), and turns the "more" key or a click into the writer's "more".
/// </summary>
public class TextBox : PacBase
{
    public TextWriter Writer;
    public TextBoxState HiddenState;
    public TextBoxMaximized MaximizedState;
    public PacButton MaximizeButton;
    public PacButton MinimizeButton;
    public float StateSpeed = 0.5f;

    protected override void DoStart()
    {
        base.DoStart();
        GuiManager.Instance.AddHandler<string>(GuiMessages.ShowItemText, OnShowItemText);
        GuiManager.Instance.AddHandler<string, bool>(GuiMessages.ShowItemText, OnShowItemText);
        GuiManager.Instance.AddHandler(GuiMessages.NotifyPlayerInitiatedAction, Writer.Interrupt);
        KeyConfig.Instance.AddHandler("more", OnMoreKey);
        MaximizeButton.OnClickHandler = OnMaximize;
        MinimizeButton.OnClickHandler = OnMinimize;
        MaximizedState.SetInactive(0f);
        HiddenState.SetActive(0f);
    }

    protected override void DoDestroy()
    {
        GuiManager.Instance.RemoveHandler<string>(GuiMessages.ShowItemText, OnShowItemText);
        GuiManager.Instance.RemoveHandler<string, bool>(GuiMessages.ShowItemText, OnShowItemText);
        GuiManager.Instance.RemoveHandler(GuiMessages.NotifyPlayerInitiatedAction, Writer.Interrupt);
        KeyConfig.Instance.RemoveHandler("more");
        base.DoDestroy();
    }

    private void OnShowItemText(string text)
    {
        OnShowItemText(text, false);
    }

    private void OnShowItemText(string text, bool immediate)
    {
        MaximizedState.AddMessage(text);
        Writer.ShowText(text, immediate);
    }

    private void OnMoreKey(string action, KeyCode key)
    {
        OnClick();
    }

    // NGUI's click on the box's collider.
    private void OnClick()
    {
        if (!MaximizedState.IsActive)
        {
            Writer.More();
        }
    }

    private void OnMaximize(PacButton button)
    {
        if (!MaximizedState.IsActive)
        {
            Writer.SetVisible(false);
            Writer.enabled = false;
            HiddenState.SetInactive(StateSpeed);
            MaximizedState.SetActive(StateSpeed);
        }
    }

    private void OnMinimize(PacButton button)
    {
        if (MaximizedState.IsActive)
        {
            MaximizedState.SetInactive(StateSpeed);
            HiddenState.SetActive(StateSpeed);
            Writer.enabled = true;
            Writer.SetVisible(true);
        }
    }
}
