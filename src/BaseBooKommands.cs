using UnityEngine;

public class BaseBooKommands : PAC.GUI.FadingWindow
{
    #region EditableFields
    public PAC.GUI.Objects.PacLabel m_commandDescriptionLabel;
    public PAC.GUI.Objects.PacLabel m_itemNameLabel;
    public float m_toolTipDelay = 1f;
    public float m_removeDelay = 1f;
	#endregion 
	protected BoxCollider m_collider;       // encapsulating Box collider for the command panel
    protected BookommandButton[] m_buttons; // array of all all child buttons
    protected bool m_active;                // disabled by a checkbox
    protected string m_objectID;            // active objectID
	private string btnText = string.Empty;
	#region SetupStuff
	/// <summary>
	/// Add the callbacks and read the display setting
	/// </summary>
	protected override void DoAwake()
    {
        base.DoAwake();
        this.SetupCommandButtons();
        this.m_collider = GetComponent<BoxCollider>();

        PAC.GUI.GuiManager.Instance.AddHandler<string>(PAC.GUI.GuiMessages.ShowPopupCommands, this.ShowCommands);
        PAC.GUI.GuiManager.Instance.AddHandler(PAC.GUI.GuiMessages.DisableCommands, this.HideCommands);
        PAC.GUI.GuiManager.Instance.AddHandler(PAC.GUI.GuiMessages.HidePopupCommands, this.HideCommands);
        PAC.GUI.GuiManager.Instance.AddHandler<bool>(PAC.GUI.GuiMessages.ClearCommandSelection, this.ClearCommands);

        DisableOnSetting db = GetComponent<DisableOnSetting>();
        m_active = db.IsActive;
        db.OnSettingChanged = OnSettingChanged;
        // The collider stays off except briefly inside CheckForMouseOver, so it never blocks
        // clicks on the buttons.
        this.m_collider.enabled = false;
        this.m_commandDescriptionLabel.GetComponent<FadingWidget>().Alpha = 0f;
        this.m_itemNameLabel.GetComponent<FadingWidget>().Alpha = 0f;

    }
    /// <summary>
    /// remove the event callbacks
    /// </summary>
    protected override void DoDestroy()
    {
        base.DoDestroy();
        PAC.GUI.GuiManager.Instance.RemoveHandler<string>(PAC.GUI.GuiMessages.ShowPopupCommands, this.ShowCommands);
        PAC.GUI.GuiManager.Instance.RemoveHandler(PAC.GUI.GuiMessages.DisableCommands, this.HideCommands);
        PAC.GUI.GuiManager.Instance.RemoveHandler(PAC.GUI.GuiMessages.HidePopupCommands, this.HideCommands);
        PAC.GUI.GuiManager.Instance.RemoveHandler<bool>(PAC.GUI.GuiMessages.ClearCommandSelection, this.ClearCommands);
    } 
    #endregion
    #region Callbacks
    /// <summary>
    /// Preps the panel to be shown
    /// </summary>
    /// <param name="targetID"></param>
    protected virtual void ShowCommands( string targetID)
    {
        if (!this.m_active)
            return;
        // A new show cancels any pending delayed hide from the previous target.
        CancelInvoke("Hide");
        this.m_objectID = targetID;
        this.m_commandDescriptionLabel.GetComponent<FadingWidget>().Alpha = 0f;
        this.m_itemNameLabel.GetComponent<FadingWidget>().Alpha = 0f;

    }
    /// <summary>
    /// Hides the command panel
    /// </summary>
    protected virtual void HideCommands()
    {
        this.Hide();
    }
    /// <summary>
    /// Hides the command panel
    /// </summary>
    protected virtual void ClearCommands( bool ignore)
    {
        this.HideCommands();
    }
    /// <summary>
    /// Branch function for the fade out callback.
    /// don't clear selection if we enter the inventory
    /// </summary>
    public override void Hide()
    {
        // Selections are cleared only when hiding while the pointer is outside the panel.
        if (this.m_state == WindowState.Active && !this.CheckForMouseOver())
            PAC.EventSystem.EventManager.Instance.Post(new PAC.Input.ClearAllSelectionsEvent() );

        this.ResetToolTip();
        base.Hide();
    }
    /// <summary>
    /// Check if any child buttons are being hovered
    /// </summary>
    protected override void DoUpdate()
    {

        base.DoUpdate();
        if (this.m_state == WindowState.Active)
        {
            if (this.CheckForMouseOver())
            {
                CancelInvoke("Hide");
            }
            else
            {
                // Invoke is reissued every frame while the pointer is away; each call queues
                // another Hide after m_removeDelay.
                this.Invoke("Hide", this.m_removeDelay);
            }
        }
    }
    /// <summary>
    /// function so we don't cancel Hide() if the inventory becomes active
    /// </summary>
    /// <returns>true if the mouse is hovering any buttons</returns>
    private bool CheckForMouseOver()
    {
        bool isOver = false;
        if (this.m_state == WindowState.Active)
        {
            // Bounds are read with the collider briefly enabled, then it is disabled again in the
            // same frame.
            this.m_collider.enabled = true;
            isOver = this.m_collider.bounds.IntersectRay(Camera.main.ScreenPointToRay(Input.mousePosition));
            this.m_collider.enabled = false;
        }
        return isOver;
    }
    /// <summary>
    /// Assigns the click event to all child buttons
    /// </summary>
    private void SetupCommandButtons()
    {
        this.m_buttons = GetComponentsInChildren<BookommandButton>();
        foreach (var btn in this.m_buttons)
        {
            btn.OnClickHandler = this.OnCommandPressed;
            btn.OnOverHandler = this.OnOverCommand;
            btn.OnDoubleClickHandler = this.OnDoubleHandler;
        }
    }
    /// <summary>
    /// send the command to the event system and hide the panel
    /// </summary>
    /// <param name="btn"></param>
    private void OnCommandPressed(PAC.GUI.Objects.PacButton btn)
    {
        if (this.m_state == WindowState.Active)
        {
            var cmd = (btn as BookommandButton).Command;
            // Hide runs before posting, so the command executes with the panel already closing.
            this.Hide();

            // Change the Command to the one they selected
            PAC.GUI.GuiManager.Instance.Post<PAC.Input.CommandType, bool>(PAC.GUI.GuiMessages.SettingCommand, cmd, true);
            // Post an event that we want to run a command
            PAC.EventSystem.EventManager.Instance.PostImmediately(new PAC.Input.RequestExecuteCommandEvent(cmd, this.m_objectID, null));
        }

    }
    /// <summary>
    /// set the tooltip after a certain delay
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="over"></param>
    private void OnOverCommand(PAC.GUI.Objects.PacButton btn, bool over)
    {
        if(over)
        {
			btnText = btn.Text;
			// The button text is captured now; SetToolTip shows it after m_toolTipDelay unless the
			// hover ends first.
			this.Invoke("SetToolTip", this.m_toolTipDelay);
		}
        else
        {
            this.ResetToolTip();
        }
    }
    /// <summary>
    /// Double click handler, does nothing
    /// </summary>
    /// <param name="btn"></param>
    private void OnDoubleHandler(PAC.GUI.Objects.PacButton btn)
    {
    } 
    #endregion
    #region HelperFunctions
    /// <summary>
    /// Toggles whether or not the commands should show
    /// </summary>
    /// <param name="show"></param>
    protected void OnSettingChanged(bool show)
    {
        m_active = show;
        if( !show)
            GetComponent<FadingPanel>().Alpha = 0f;
    }

    /// <summary>
    /// Sets the popup text for the commands
    /// </summary>
    protected void SetToolTip()
    {
        var state = PAC.Main.ItemManager.Instance.GetItemCurrentState(this.m_objectID);
        // The ID may name an item or a scene; with neither found no tooltip is shown.
        if (state == null)
        {
            state = PAC.Main.SceneManager.Instance.GetSceneCurrentState(this.m_objectID);
        }
        if (state == null)
            return;

        this.m_commandDescriptionLabel.Text = btnText;
        this.m_itemNameLabel.Text = state.Name.ToUpper();
        this.m_commandDescriptionLabel.GetComponent<FadingWidget>().FadeIn( .25f);
        this.m_itemNameLabel.GetComponent<FadingWidget>().FadeIn( .25f);
	}

    /// <summary>
    /// Clears out the tool tip on un-hover
    /// </summary>
    protected void ResetToolTip()
    {
        // This cancels every pending Invoke on the component, including a delayed Hide, not only
        // the tooltip.
        this.CancelInvoke();

        if (this.m_commandDescriptionLabel.GetComponent<FadingWidget>().Alpha > 0f)
        {
            this.m_commandDescriptionLabel.GetComponent<FadingWidget>().FadeOut(.25f);
            this.m_itemNameLabel.GetComponent<FadingWidget>().FadeOut(.25f);
        }
    } 
    #endregion
}
