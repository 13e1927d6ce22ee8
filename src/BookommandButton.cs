/*
 * Maps a command button's mode onto the NGUI button's enabled flag. The getter only ever reports
 * Active or Disabled, so setting Inactive reads back as Disabled.
 */
using PAC.GUI.Objects;
using PAC.GameData.Serializables;
using PAC.Input;

public class BookommandButton : NguiImageButton
{	
	public CommandType Command; //The command that this button represents - set in the inspector
	
	public override PacButton.ButtonMode Mode 
	{
		get 
		{
			if(Button.isEnabled)
			{
				return PacButton.ButtonMode.Active;
			}
			return PacButton.ButtonMode.Disabled;
		}
		set 
		{
			if(value == PacButton.ButtonMode.Active)
			{
				Button.isEnabled = true;
			}
			else  //not active - PacButton.ButtonMode.Inactive, PacButton.ButtonMode.Disabled
			{
                Button.isEnabled = false;
			}
			// A disabled button with no disabled sprite is hidden by zero alpha instead of being
			// drawn greyed.
			if(!Button.isEnabled && string.IsNullOrEmpty(Button.disabledSprite))
			{
				Button.target.alpha = 0.0f;
			}
			else 
			{
				Button.target.alpha = 1.0f;
			}
		}
	}
	
	//Variables
	private bool m_Over;

    #region Events
    protected override void DoAwake()
    {
        base.DoAwake();
    }
	#endregion
}
