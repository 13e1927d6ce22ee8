/*
 * A window that keeps its PanelDisabler inactive until the GUI manager sends ShowHintButton. The
 * handler is added and removed together with the base class's message handlers.
 */
using UnityEngine;
using PAC;
using PAC.GUI;
using PAC.EventSystem;
using PAC.Sound;
using PAC.Main;
using PAC.Input;

public class YorickWindow : NguiWindow 
{
    public PanelDisabler m_disabler;
	
	public PacInterfaceItem m_item;
	
    protected override void DoStart()
    {
        base.DoStart();
        // m_disabler is used with no null check, so it must be assigned before start.
        m_disabler.SetActive( false );
    }

    protected override void AddMessageHandlers()
    {
        base.AddMessageHandlers();
        GuiManager.Instance.AddHandler( GuiMessages.ShowHintButton, OnShow );
    }

    protected override void RemoveMessageHandlers()
    {
        base.RemoveMessageHandlers();
        GuiManager.Instance.RemoveHandler( GuiMessages.ShowHintButton, OnShow );
    }

    private void OnShow()
    {
        m_disabler.SetActive( true );
    }
}
