/*
 * A checkbox-style command button that the player toggles by clicking or by its hotkey, and locks
 * with a quick second press. Clicks only flag a sound; the next DoUpdate plays it and posts
 * LockingCommand or SettingCommand for the notifier. Checking the box posts CommandSelectedEvent,
 * which every CommandButton receives, so the others uncheck and unlock. GuiManager messages
 * enable, disable or clear the selection, and a finished scene change forces a full deselect.
 */
using System;
using UnityEngine;
using PAC.Input;
using PAC.Utility;
using PAC.Save;
using PAC.Settings;
using PAC.GUI;
using PAC.EventSystem;
using PAC.Object;
using PAC.Sound;
using PAC.Main;

public class CommandButton : GuiWindow
{
    public CommandType Command;
    public string HotKeyCommand = string.Empty; //set in the inspector - the new generic string that will tell
    public UICheckbox CheckBox;
    public UIButton Button;
	public UISprite Checkmark;
	private string baseCheckmark = string.Empty;
	public string ClickSound = string.Empty; //set in the inspector.  Verb sounds are in speech/verb so it's something like verb/close
	public string HoldSound = string.Empty; //set in the inspector
	private bool Locked;
	private bool PlaySound;
	private float m_keyPressTime;

	protected override void DoAwake ()
	{
		base.DoAwake ();
	}
	
	protected override void AddMessageHandlers ()
	{
		base.AddMessageHandlers ();
        // Without these references nothing below is registered, so the button never reacts to
        // input or messages.
        if (Command == CommandType.Null || CheckBox == null || Button == null)
        {
            Debug.LogError("Command Panel has not been setup properly - will not function");
            return;
        }

        if(HotKeyCommand != string.Empty)
		{
        	KeyConfig.Instance.AddHandler(HotKeyCommand, OnKeyPressed);			
		}
        
        //Messaging
        CheckBox.onStateChange = OnStateChange;
        

        GuiManager.Instance.AddHandler<bool>(GuiMessages.ClearCommandSelection, Deselect);
        GuiManager.Instance.AddHandler(GuiMessages.EnableCommands, Enable);
        GuiManager.Instance.AddHandler(GuiMessages.DisableCommands, Disable);
		
		EventManager.Instance.Subscribe<CommandSelectedEvent>(OnCommandSelected);
		EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);
	
		// Saved so a lock can show this name plus "_locked" and a later click can restore it.
		baseCheckmark = Checkmark.spriteName;
	}
	
	protected override void RemoveMessageHandlers ()
	{
		base.RemoveMessageHandlers();

		if(HotKeyCommand != string.Empty)
		{
        	KeyConfig.Instance.RemoveHandler(HotKeyCommand);			
		}

        GuiManager.Instance.RemoveHandler<bool>(GuiMessages.ClearCommandSelection, Deselect);
        GuiManager.Instance.RemoveHandler(GuiMessages.EnableCommands, Enable);
        GuiManager.Instance.RemoveHandler(GuiMessages.DisableCommands, Disable);

		EventManager.Instance.Unsubscribe<CommandSelectedEvent>(OnCommandSelected);
		EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);

	}
	
	private void OnKeyPressed(string action, KeyCode key)
	{
		if(Button.isEnabled)
		{
			float thisTime = Time.realtimeSinceStartup;
			// Presses less than 0.35 s apart lock the command: a press at 10.00 followed by one at
			// 10.30 locks, while one at 10.40 would toggle again. The time updates on every
			// handled press; presses on a disabled button are ignored and not timed.
			if (m_keyPressTime + 0.35f > thisTime)
			{
				OnDoubleClick();
			}
			else
			{													
				CheckBox.isChecked = !CheckBox.isChecked;				
				OnClick();				
			}
			
			m_keyPressTime = thisTime;
		}
	}
	
	private void OnClick()
	{		
		PlaySound = true;
		if(CheckBox.isChecked == true && Locked == false)
		{
			Checkmark.spriteName = baseCheckmark;
		}
		// Unchecking a locked, enabled button releases the lock and tells listeners.
		if(Button.isEnabled && Locked == true && CheckBox.isChecked == false)
		{
			Locked = false;
			GuiManager.Instance.Post<CommandType>(GuiMessages.UnlockingCommand, Command);
		}
	}
	
    private void OnDoubleClick()
    {
		if(Button.isEnabled)
		{
			Checkmark.spriteName  = baseCheckmark + "_locked";
            
			PlaySound = true;
			CheckBox.isChecked = true;
			Locked = true;
		}
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
		
		// The flag is cleared first so each click plays one sound. A clip that is already loaded
		// plays at once; otherwise a fresh load plays only if it reports loaded straight away.
		if(PlaySound == true)
		{
			PlaySound = false;
			bool isClipAlreadyLoaded = false;
			ISoundClip thisSound = null;
			if(Locked == true)
			{
				isClipAlreadyLoaded = SoundManager.Instance.isClipAlreadyLoaded(HoldSound);
					if(isClipAlreadyLoaded == true)
					{
						thisSound = SoundManager.Instance.GetLoadedClip (HoldSound);
						thisSound.PlayOneShot();
					}
					else
					{
						thisSound = SoundManager.Instance.LoadClip(HoldSound);
						if (thisSound != null && thisSound.isLoaded){
							thisSound.PlayOneShot();}
					}
					GuiManager.Instance.Post<CommandType>(GuiMessages.LockingCommand, Command);
				
			}
			else
			{
			isClipAlreadyLoaded = SoundManager.Instance.isClipAlreadyLoaded(ClickSound);
				if(isClipAlreadyLoaded == true)
				{
					thisSound = SoundManager.Instance.GetLoadedClip (ClickSound);
					thisSound.PlayOneShot();
				}
				else
				{
					thisSound = SoundManager.Instance.LoadClip(ClickSound);
					if (thisSound != null && thisSound.isLoaded){
						thisSound.PlayOneShot();}
				}
				// Reports the command with its checkbox state so listeners can show or hide it.
				GuiManager.Instance.Post<CommandType, bool>(GuiMessages.SettingCommand, Command, CheckBox.isChecked);
			}
		}
    }

    private void OnStateChange(bool state)
    {
        EventManager.Instance.Post(new CommandSelectedEvent(Command, state));                    
    }

	

    /// <summary>
    /// A forced deselect also drops the lock. Afterwards an enabled button stays checked only if it
    /// is locked, and a disabled one is unchecked.
    /// </summary>
    private void Deselect(bool forceDeselect)
    {
        if (forceDeselect)
        {
			Locked = false;
			GuiManager.Instance.Post<CommandType>(GuiMessages.UnlockingCommand, Command);
        }
        if (Button.isEnabled == true)
            CheckBox.isChecked = Locked;
        else
            CheckBox.isChecked = false;
    }

    private void Enable()
    {
        Button.isEnabled = true;
        CheckBox.isChecked = Locked;
    }

    private void Disable()
    {
       // Clears the check first; Enable later restores it from the lock.
       CheckBox.isChecked = false;
       Button.isEnabled = false;
    }

    private void OnCommandSelected(CommandSelectedEvent e)
    {                        
        // Events whose SelectionState is false match neither branch and are ignored.
        if(e.SelectionState == true && e.Command != Command)     
        {
			//a command, other than this one has been selected, so make sure this one is not
			Locked = false;
            CheckBox.isChecked = false;
			GuiManager.Instance.Post<CommandType>(GuiMessages.UnlockingCommand, Command);
        }
		else if(e.SelectionState == true && e.Command == Command)
		{
			//this command has been selected
			if(CheckBox.isChecked == false)
			{
				//this command has been selected and this button's not checked, so set it to checked and do what it does:
				CheckBox.isChecked = true;
				// A selection that comes from elsewhere is handled like a click, including its
				// sound and SettingCommand message.
				OnClick();
			}
		}
    }

    private void OnSceneChangeComplete(SceneChangeCompleteEvent e)
    {
        // Passing true clears any lock, so this command does not stay locked into the new scene.
        Deselect(true);        
    }

	
}
