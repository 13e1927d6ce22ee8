using UnityEngine;
using PAC.GameData.Serializables;
using PAC.Input;
using PAC.Save;
using PAC.Main;
using PAC.Settings;
using PAC.GUI;
using PAC.GUI.Objects;

/// <summary>
/// Command window tied to one named UI element, which enables every button for it.
/// </summary>
public class UIBooKommands : BaseBooKommands
{
    public string UiElementName = string.Empty;

    protected override void DoAwake ()
    {
        //this is the one that this bookommand applies to - mix and match			
		if(string.Empty == UiElementName)
		{
			Destroy(this);
		}			
		base.DoAwake ();
    }

    protected override void ShowCommands(string targetID)
    {
        if(!m_active)
        {
            return;
        }

        // Checks the target before calling the base, so other targets never reach the base show
        // logic; they hide the window if it is showing.
        if(targetID != UiElementName)
        {
            if(m_state != WindowState.Hidden)
            {
                Hide();
                CancelInvoke();
            }
            return;
        }
        
        base.ShowCommands(targetID);

        //show command window // set available commands accordedly and fire show.
        ObjectState state = ItemManager.Instance.GetItemCurrentState(targetID);

        if (state == null)
        {
            state = SceneManager.Instance.GetSceneCurrentState(targetID);
        }

        if (state != null)
        {
            foreach (BookommandButton button in m_buttons)
            {
                // All commands are offered; object state is used only for the name label.
                button.Mode = PacButton.ButtonMode.Active;
            }

            m_commandDescriptionLabel.Text = string.Empty;
            m_itemNameLabel.Text = state.Name.ToUpper();

            Show();
        }
    }
}
