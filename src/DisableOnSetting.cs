using UnityEngine;
using System;
using PAC.GUI;
using PAC.Main;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.EventSystem;

/// <summary>
/// This utility is for disabling an object if a specific game stting is enabled. Note - it  will destroy itself if no setting name is specified.
/// </summary>
public class DisableOnSetting : MonoBehaviour 
{
    /// <summary>
    /// Name of the setting that will determine whether or not this object is disabled
    /// </summary>
    public string SettingName = string.Empty; //set in the Inspector
    
	public bool ReverseLogic; //set in the inspector
	
	public Callback<bool> OnSettingChanged;
	
	private bool active = false;
	
	/// <summary>
	/// True only when the setting, after optional reversal, is on; starts false.
	/// </summary>
	public bool IsActive
	{
		get{return active;}
	}

    private void Awake()
    {
		if(string.IsNullOrEmpty(SettingName))
		{
			Destroy(this);
			return;
		}
		
		EventManager.Instance.Subscribe<SettingsSavedEvent>(OnSettingsSaved);
        UpdateForSetting();
    }
	
	private void OnDestroy() 
	{
		OnSettingChanged = null;
		EventManager.Instance.Unsubscribe<SettingsSavedEvent>(OnSettingsSaved);
	}
	
	private void OnSettingsSaved(SettingsSavedEvent theEvent)
	{
		UpdateForSetting();
	}
	
	public void UpdateForSetting()
	{
		BooleanSetting theSetting = SettingsManager.Instance.GetSetting<BooleanSetting>(SettingName);
       
        // Assumes the named setting exists as a boolean.
        bool value = theSetting.Value;
        if(ReverseLogic)
        {
            value = !value;
        }
        
        if(value)
        {
            Enable();
        }
        else
        {
            Disable();
        }
        
	}
	
	public void Enable()
	{
		// Callback fires only on a real change, never for a repeated value.
		if(active)
		{
			return;
		}
		
		active = true;
		
		if(OnSettingChanged != null) OnSettingChanged(active);
	}
	
	public void Disable()
	{
		if(!active)
		{
			return;
		}
		
		active = false;
		
		if(OnSettingChanged != null) OnSettingChanged(active);		
	}
	
}
