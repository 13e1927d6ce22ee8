/*
 * Pops up a panel of command buttons for a target, enables only the commands that the target's
 * current item or scene state offers, then places the panel at the mouse or at the selected
 * inventory item and clamps it inside the screen. The clamp area is computed lazily from the UI
 * camera and the panel bounds measured in DoAwake. It stays cached until a resolution change
 * clears the flag. Hard difficulty is read once at awake and makes the state report all commands.
 */
using UnityEngine;
using System.Collections.Generic;
using PAC.GameData.Serializables;
using PAC.Input;
using PAC.Save;
using PAC.Main;
using PAC.Settings;
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.EventSystem;

public class BooKommands : BaseBooKommands
{
    public float m_commandHeight = 28.0f;
	private float m_startingZ;
	
	public List<string> m_ignoreList = new List<string>();
	
	private bool m_showAllCommands = false;
	
	//Helper vars
	private UIPanel mPanel;
	private Transform mTrans;
	private Bounds mBounds;
	private bool mCalculatedBounds;
	private Bounds mActualBounds;
	/// <summary>
	/// Area the panel position may occupy: the UI camera's visible rectangle with the panel's own
	/// bounds subtracted from its corners. Example: orthographic size 1 at 16:9 gives a height of 2
	/// and a width of about 3.56, so x spans about -1.78 to 1.78 around the camera before the panel
	/// bounds are taken off.
	/// </summary>
	private Bounds ActualBounds
	{
		get
		{
			if(!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mActualBounds = new Bounds();
				float ratio = (float)Screen.width / (float)Screen.height;
				float screenHeight = UICamera.currentCamera.orthographicSize * 2f; 
				Bounds screenBounds = new Bounds(UICamera.currentCamera.transform.position, new Vector3( screenHeight * ratio, screenHeight, 0));
				mActualBounds.SetMinMax(screenBounds.min - mBounds.min,screenBounds.max - mBounds.max);
			}
			return mActualBounds;		
		}
	}
	
	protected override void DoAwake ()
	{
		base.DoAwake ();
		mTrans = transform;
        mPanel = GetComponent<UIPanel>();
		mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(mTrans);
		
		EventManager.Instance.Subscribe<PAC.GUI.Windows.Events.ResolutionChanged>(OnResolutionChanged);
        // Kept so every reposition restores the panel's original depth.
        m_startingZ = this.transform.position.z;
		Hide();
		
		PersistedData data = SaveSystem.Instance.Data;
		m_showAllCommands = (data != null && data.Difficulty == "Hard");
	}
	
	protected override void DoDestroy()
	{
		base.DoDestroy ();
		EventManager.Instance.Unsubscribe<PAC.GUI.Windows.Events.ResolutionChanged>(OnResolutionChanged);
	}
	
	private void OnResolutionChanged(PAC.GUI.Windows.Events.ResolutionChanged theEvent)
	{
		mCalculatedBounds = false;
	}
	
	protected override void ShowCommands(string targetID)
	{
		base.ShowCommands( targetID);
		
		if(!m_active)
		{
			return;
		}
		
		// Listed targets never open this window, and hide it if it is showing.
		if(m_ignoreList.Contains(targetID))
		{
			if(m_state != WindowState.Hidden)
			{
				Hide();
				CancelInvoke();
			}
			return;
		}
		
		if(m_state == WindowState.Hidden)
		{
			SetAlpha(0.0f);
            m_state = WindowState.Showing;
		}
		
		ObjectState state = ItemManager.Instance.GetItemCurrentState(targetID);
		
		// Items are checked before scenes; if neither has a state, no button changes and the panel
		// is not shown.
		if(state == null)
		{
			state = SceneManager.Instance.GetSceneCurrentState(targetID);
		}
		
		if(state != null)
		{
            List<CommandType> commands = state.AvailableCommands(targetID, m_showAllCommands);
			
			foreach(BookommandButton button in m_buttons)
			{
				if(commands.Contains(button.Command))
				{
					button.Mode = PacButton.ButtonMode.Active;
				}
				else 
				{
					button.Mode = PacButton.ButtonMode.Disabled;
				}
			
				//this _should be_ taken care of in AvailableCommands, but it can't be guaranteed
				//e.g. it was still showing when it should have been hidden for holomatter
				if(button.Command == CommandType.Use && !commands.Contains(CommandType.Use) && commands.Contains(CommandType.Eat))
				{
					button.Button.target.alpha = 0.0f;
				}				
			}
			
			UpdatePosition();
			Show();
		}
	}
		
	protected virtual void UpdatePosition()
	{
		Vector3 target = Input.mousePosition;
		
		PacItem item = ItemManager.Instance.SelectedItem;
		if(item != null && item is PacInventoryItem)
		{
			target = Camera.main.WorldToScreenPoint(item.transform.position);
		}

        // Converts screen pixels to 0–1 viewport values, clamped so an off-screen point lands on
        // an edge; for example x 960 on a 1920-wide screen gives 0.5, and x 2500 gives 1.
        target.x = Mathf.Clamp01(target.x / Screen.width);
        target.y = Mathf.Clamp01(target.y / Screen.height);

		target = UICamera.currentCamera.ViewportToWorldPoint(target);
        target.z = m_startingZ;
        mTrans.position = target;
		
		RestrictWithinBounds();
	}
	
	/// <summary>
	/// Clamps x and y separately to ActualBounds and writes the position back only when one of them
	/// moved.
	/// </summary>
	public virtual void RestrictWithinBounds()
	{
		Vector3 new_pos = mTrans.position;
		
		if(mTrans.position.x < ActualBounds.min.x)
		{
			new_pos.x = ActualBounds.min.x;
		}
		else if(mTrans.position.x > ActualBounds.max.x)
		{
			new_pos.x = ActualBounds.max.x;
		}
		
		if(mTrans.position.y < ActualBounds.min.y)
		{
			new_pos.y = ActualBounds.min.y;
		}
		else if(mTrans.position.y > ActualBounds.max.y)
		{
			new_pos.y = ActualBounds.max.y;
		}
		
		if(new_pos != mTrans.position)
		{
			mTrans.position = new_pos;
		}
	}
}
