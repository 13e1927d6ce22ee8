/*
 * Shows an indicator sprite for the currently chosen command, driven by the messages CommandButton
 * posts through GuiManager. A selected command gets its normal sprite and its name; a locked one
 * gets its double sprite and its name plus the localized locked word. Deselecting or unlocking the
 * current command fades the indicator out, unless a lock holds it. Every handler returns early
 * while the DisableOnSetting component is inactive. Hovering reveals the tooltip after a delay,
 * and clicking asks the command buttons to clear their selection.
 */
using UnityEngine;
using PAC.Utility;
using PAC.Input;
using PAC.GUI;
using PAC.TransitionSystem;
using PAC.EventSystem;

public class CommandNotifier : FadingPanel
{
    public CommandType CurrentCommand;
	public UISprite sprite; //set in the inspector	
	private CommandNotifierSprite[] CommandSprites;
    public UILabel ToolTip; //set in the inspector

    public float ToolTipDelay = 1.0f;

    /// <summary>
    /// Replaced by its localized text in DoAwake.
    /// </summary>
    private string LockedString = "LOCKED";
	
	private DisableOnSetting disabler;
	
	private bool initializing = true;
	
	/// <summary>
	/// While true, HideCommands leaves the indicator visible.
	/// </summary>
	private bool locked;

    protected override void DoAwake()
    {
        base.DoAwake();
        Alpha = 0.0f;
        initializing = false;
        ToolTip.GetComponent<FadingWidget>().Alpha = 0.0f;
        disabler = GetComponent<DisableOnSetting>();
        // One CommandNotifierSprite per command is expected on this same object; FindNotifier
        // searches them.
        CommandSprites = GetComponents<CommandNotifierSprite>();

        //Add handlers
        GuiManager.Instance.AddHandler(GuiMessages.DisableCommands, HideCommands);
        GuiManager.Instance.AddHandler<bool>(GuiMessages.ClearCommandSelection, ClearCommands);
        GuiManager.Instance.AddHandler<CommandType>(GuiMessages.LockingCommand, OnCommandLocked);
        GuiManager.Instance.AddHandler<CommandType>(GuiMessages.UnlockingCommand, OnCommandUnlocked);
        GuiManager.Instance.AddHandler<CommandType, bool>(GuiMessages.SettingCommand, OnSettingCommand);
        GuiManager.Instance.AddHandler<CommandType>(GuiMessages.UnsetCommand, OnUnsetCommand);

		// Assigned, not added, so it replaces any earlier callback on that component.
		disabler.OnSettingChanged = OnSettingChanged;

		LockedString = PacLocalization.Instance.GetUnkeyed(LockedString);

    }
	protected override void DoDestroy ()
	{
		base.DoDestroy ();
		
		disabler.OnSettingChanged = null;
		
		GuiManager.Instance.RemoveHandler(GuiMessages.DisableCommands, HideCommands);
        GuiManager.Instance.RemoveHandler<bool>(GuiMessages.ClearCommandSelection, ClearCommands);
        GuiManager.Instance.RemoveHandler<CommandType>(GuiMessages.LockingCommand, OnCommandLocked);
        GuiManager.Instance.RemoveHandler<CommandType>(GuiMessages.UnlockingCommand, OnCommandUnlocked);
        GuiManager.Instance.RemoveHandler<CommandType, bool>(GuiMessages.SettingCommand, OnSettingCommand);
        GuiManager.Instance.RemoveHandler<CommandType>(GuiMessages.UnsetCommand, OnUnsetCommand);
	}

	private void OnUnsetCommand (CommandType command)
	{
            
	}
	
	private void OnSettingCommand (CommandType command, bool selected)
	{		
            if(!disabler.IsActive || initializing)
            {
                    return;
            }

            CommandNotifierSprite ns = FindNotifier(command);

            if(ns == null)
            {
                    return;
            }
			
            // Any selection change ends a lock, so the hide below can fade out.
            locked = false;

            if(!selected)
            {
                    // Deselecting some other command leaves the current indicator alone.
                    if(command == CurrentCommand)
					{
                        CurrentCommand = CommandType.Null;
						HideCommands();
                    }
            }
            else
            {
                CurrentCommand = command;
                ToolTip.text = DefaultStringGenerator.Instance.GetCommandString(command).ToUpper();
                // The tooltip text changes but stays hidden until a hover brings it in.
                ToolTip.GetComponent<FadingWidget>().Alpha = 0.0f;
                sprite.spriteName = ns.NormalSpriteName;
                sprite.MakePixelPerfect();
                FadeIn(0.15f);
            }
	}
	
	private void OnCommandLocked(CommandType command)
	{
            if(!disabler.IsActive || initializing)
            {
                    return;
            }

            CommandNotifierSprite ns = FindNotifier(command);

            if(ns == null)
            {
                    return;
            }
			
			locked = true;
						
            CurrentCommand = command;
            ToolTip.text = DefaultStringGenerator.Instance.GetCommandString(command).ToUpper() + " " + LockedString;
            ToolTip.GetComponent<FadingWidget>().Alpha = 0.0f;
            sprite.spriteName = ns.DoubleSpriteName;
            sprite.MakePixelPerfect();
			FadeIn(0.15f);

            		
	}
	
	private void OnCommandUnlocked(CommandType command)
	{
	
            if(!disabler.IsActive || initializing)
            {
                    return;
            }

            // Unlocks for commands other than the one shown are ignored.
            if(command == CurrentCommand)
            {
				locked = false;
                HideCommands();
            }
	}
	
	private void OnTransitionCompleted(TransitionCompleteEvent theEvent)
	{
		initializing = false;
		EventManager.Instance.Unsubscribe<TransitionCompleteEvent>(OnTransitionCompleted);
	}
	
	protected virtual void HideCommands()
	{
		// Fades out only when unlocked, so clearing or disabling commands keeps a locked indicator
		// on screen.
		if(!locked == true) FadeOut(0.15f);
	}
	
	protected virtual void ClearCommands(bool ignore)
	{
		HideCommands();
	}
	
	private void OnSettingChanged(bool active)
	{

	}

    /// <summary>
    /// Returns the first sprite whose command matches, or null, which makes the callers ignore the
    /// message.
    /// </summary>
    private CommandNotifierSprite FindNotifier(CommandType type)
    {
        foreach(CommandNotifierSprite notifier in CommandSprites)
        {
            if(notifier.Command == type)
            {
                return notifier;
            }
        }

        return null;
    }
    
    private void OnClick()
    {
        // Passing true makes CommandButton.Deselect drop locks as well as checks.
        GuiManager.Instance.Post<bool>(GuiMessages.ClearCommandSelection, true);
    }

    private void OnHover(bool isOver)
    {
        if(isOver)
        {
            // Example: with a ToolTipDelay of 1.0 the tooltip starts fading in one second after
            // the pointer arrives; leaving earlier cancels it.
            Invoke("SetToolTip", ToolTipDelay); 
        }
        else 
        {
            ResetToolTip();
        }
    }

    private void SetToolTip()
    {
        ToolTip.GetComponent<FadingWidget>().FadeIn(0.25f);
    }

    private void ResetToolTip()
    {
        // Cancels the pending SetToolTip, then fades out the tooltip only if it is at least partly
        // visible.
        CancelInvoke();
        if(ToolTip.GetComponent<FadingWidget>().Alpha > 0)
        {
            ToolTip.GetComponent<FadingWidget>().FadeOut(0.25f);
        }
    }

}
