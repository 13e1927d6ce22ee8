/*
 * Opens this NGUI window whenever GuiManager posts ShowCommandsWindow; the handler is added and
 * removed together with the base class's handlers.
 */
using UnityEngine;
using PAC.Utility;
using PAC.Input;
using PAC.GUI;

[AddComponentMenu("PAC/Gui/Windows/Command Window")]
public class CommandWindow : NguiWindow 
{	
	protected override void AddMessageHandlers()
	{
		base.AddMessageHandlers();
		GuiManager.Instance.AddHandler(GuiMessages.ShowCommandsWindow, OnShowCommandWindow);
	}
	
	protected override void RemoveMessageHandlers()
	{
		base.RemoveMessageHandlers();
		GuiManager.Instance.RemoveHandler(GuiMessages.ShowCommandsWindow, OnShowCommandWindow);
	}

    
    private void OnShowCommandWindow()
    {
        Show();
    }
	
}
