using UnityEngine;

public class TutorialStateHandler : PAC.Utility.ItemStateChangedListener
{
	#region EditorArrays
	/// <summary>
	/// What type of tutorial stop is this?
	/// </summary>
	public enum StateType { First, Last, Middle }
	/// <summary>
	/// Array of scene objects
	/// </summary>
	public System.Collections.Generic.List<UnityEngine.GameObject> SceneObjects = new System.Collections.Generic.List<UnityEngine.GameObject>();
	/// <summary>
	/// Array of UI objects
	/// </summary>
	public System.Collections.Generic.List<string> UIObjects = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Hotkeys the player may use during this tutorial step
	/// </summary>
	public System.Collections.Generic.List<string> AvailableHotkeys = new System.Collections.Generic.List<string>();
	#endregion

	#region tutorialEvents
	/// <summary>
	/// Name of the message to trigger State change
	/// </summary>
	public string UIEventStateChangeTrigger = string.Empty;
	/// <summary>
	/// Name state to change to when event is triggered.
	/// </summary>
	public string StateAfterUIEvent = string.Empty;
	/// <summary>
	/// Name state where event should be listening for
	/// </summary>
	public string StateBeforeUIEvent = string.Empty;
	#endregion
	#region UISETTINGS
	public bool CloseInventory = true;
	public StateType state = StateType.Middle;
	public UILabel TextLabel;
	public PAC.Main.ItemGraphic ItemGraphicInstance;
	#endregion

	public float Delay;
	/// <summary>
	/// internal list of tracked items
	/// </summary>
	internal System.Collections.Generic.List<TrackedObject> m_tracked;
	/// <summary>
	/// Is this tutorial active?
	/// </summary>
	private bool m_bActive;
	/// <summary>
    /// items to reset upon exit
    /// </summary>
    private string[] m_defaultItems;
	/// <summary>
	/// Does user see the tutorial?
	/// </summary>
	private PAC.GameData.Serializables.GlobalState tutorialState;
	/// <summary>
	/// Gets and Sets the fade out object
	/// </summary>
	private FadingPanel fader;
	/// <summary>
	/// Temporary storage for the item's state when it changes
	/// </summary>
	private PAC.GameData.Serializables.ItemState m_itemState;
	/// <summary>
	/// Reference to the button for easy access
	/// </summary>
	private TutorialNextButtonHandler m_nextButtonHandler;

	#region TutorialSetup
	/// <summary>
	/// Adds itself, and all object to the master list
	/// </summary>
	protected override void DoAwake()
    {
        base.DoAwake();
		//if we're not active, don't add the listeners
		var TutorialActive = PAC.Save.SaveSystem.Instance.GetGlobalState("SG_tutorial_active");
		// Every step handler reads the saved "SG_tutorial_active" flag; any value other than
		// exactly "true" leaves the handler inert, with no GUI handlers registered.
		if (TutorialActive.Value != "true") return;

		//add the UI trigger if needed
		if (!string.IsNullOrEmpty(this.UIEventStateChangeTrigger) 
			&& !string.IsNullOrEmpty(this.StateAfterUIEvent)
			&& !string.IsNullOrEmpty(this.StateBeforeUIEvent))
		{
			// The inventory trigger listens on two channels because the inventory can be opened
			// either way; both route through the string handler, which only advances on "spell".
			if (UIEventStateChangeTrigger == "guiChangeInventory")
			{
				PAC.GUI.GuiManager.Instance.AddHandler<string>(UIEventStateChangeTrigger, TriggerHandlerString);
				PAC.GUI.GuiManager.Instance.AddHandler<string>(PAC.GUI.GuiMessages.ToggleInventory, TriggerHandlerString);
			}
			else
			{
				PAC.GUI.GuiManager.Instance.AddHandler(UIEventStateChangeTrigger, TriggerHandler);
			}
		}

		// Tags of the always-visible interface pieces; they are pulled onto the tutorial layer on
		// the first step and returned to the UI layer on the last.
		m_defaultItems = new string[]
		{
			"Cursor",
			"TextBox",
			"OptionsGear",
		};


		// Inspector references win; components are only looked up when the fields were left empty.
		if (ItemGraphicInstance == null)
        {
            ItemGraphicInstance = GetComponent<PAC.Main.ItemGraphic>();
        }
        if (TextLabel == null)
        {
            TextLabel = GetComponentInChildren<UILabel>();
        }
		fader = GetComponent<FadingPanel>();
		m_nextButtonHandler = GetComponentInChildren<TutorialNextButtonHandler>();

    }
    /// <summary>
	/// Removes the handlers and clears references and tracked objects
	/// </summary>
	protected override void DoDestroy()
    {
		base.DoDestroy();

		//remove the ui event trigger if needed
		if (!string.IsNullOrEmpty(this.UIEventStateChangeTrigger)
			&& !string.IsNullOrEmpty(this.StateAfterUIEvent)
			&& !string.IsNullOrEmpty(this.StateBeforeUIEvent))
		{
			// Must mirror the registration in DoAwake exactly, including the paired
			// ToggleInventory handler, or a destroyed handler stays subscribed.
			if (UIEventStateChangeTrigger == "guiChangeInventory")
			{
				PAC.GUI.GuiManager.Instance.RemoveHandler<string>(UIEventStateChangeTrigger, TriggerHandlerString);
				PAC.GUI.GuiManager.Instance.RemoveHandler<string>(PAC.GUI.GuiMessages.ToggleInventory, TriggerHandlerString);
			}
			else
			{
				PAC.GUI.GuiManager.Instance.RemoveHandler(UIEventStateChangeTrigger, TriggerHandler);
			}
		}

		this.TextLabel = null;
		this.ItemGraphicInstance = null;
		if (null != this.SceneObjects)
		{
			this.SceneObjects.Clear();
			this.SceneObjects = null;

		}
		if (null != UIObjects)
		{
			this.UIObjects.Clear();
			this.UIObjects = null;
		}
		// Tracked entries only drop their references here; layers and tweens are not reset on
		// destroy.
		if (null != m_tracked)
		{
			for (int i = 0; i < m_tracked.Count; i++)
			{
				m_tracked[i].Destroy();
			}
			m_tracked.Clear();
			m_tracked = null;
		}
    }
    /// <summary>
	/// Once an item's state changes, we must check if its this state. 
	/// </summary>
	/// <param name="oldState">Old state being passed</param>
	/// <param name="newState">New state being assumed</param>
	public override void OnStateChanged( PAC.GameData.Serializables.ItemState oldState, PAC.GameData.Serializables.ItemState newState )
	{
		// A Show still pending from an earlier entry is dropped; entering the state again invokes it anew.
		this.CancelInvoke("Show");
		var TutorialActive = PAC.Save.SaveSystem.Instance.GetGlobalState("SG_tutorial_active");
		if (TutorialActive.Value != "true") return;

		//we'll turn on the list of specified items, if we're moving into the state
		if (newState.ID == ItemGraphicInstance.StateID)
		{
			// The state is kept so a delayed Show still has the description and ID to display.
			m_itemState = newState;
			if (Delay > 0)
			{
				// Show is invoked by name, so renaming that method silently breaks delayed steps.
				this.Invoke("Show", Delay);
			}
			else
			{
				this.Show();
			}
		}
		else if (oldState != null && oldState.ID == ItemGraphicInstance.StateID && m_bActive)
		{
			if (m_tracked != null)
			{
				if (m_tracked.Find(t => t.Tag == "Inventory") != null && this.CloseInventory)
				{
					PAC.GUI.GuiManager.Instance.Post(PAC.GUI.GuiMessages.ForceCloseInventory);
				}
			}
			m_bActive = false;
			//get states with the same name
			var states = this.transform.parent.GetComponentsInChildren<TutorialStateHandler>();
			TutorialStateHandler state = null;
			for (int i = 0; i < states.Length; i++)
			{
				if (states[i].Name == newState.Name)
				{
					state = states[i];
					break;
				}
			}
			bool same = false;
			if (null != m_tracked)
			{
				foreach (var trackObj in m_tracked)
				{
					// On the last step every tracked object is reset, even when the next handler
					// tracks the same one.
					if (state != null && this.state != StateType.Last)
					{
						same = false;
						//check to see if object is in also in other state
						if (state.m_tracked != null)
						{
							foreach (var nextObj in state.m_tracked)
							{
								//same object
								if (nextObj.Obj == trackObj.Obj)
								{
									same = true;
									break;
								}
								//if both are commands, we want to keep certain ones tweened
								else if (nextObj.Type == TrackedObject.ObjectType.Command &&
									trackObj.Type == TrackedObject.ObjectType.Command)
								{
									//don't stop the tween, but keep some
									same = true;
									// Any command remains on the tutorial layer, because
									// ChangeLayerToTutorial for commands targets the whole
									// CommandPanel; only its pulse tween is stopped.
									trackObj.KillTween();
									break;
								}
							}
						}
					}

					//turn off this object, if we're not in the next tutorial
					if (!same)
					{
						trackObj.ResetLayer();
					}
				}
			}



			#region ForceExitCleanup
			//turn off all the default stuff if it's the last one, to force closed
			if (this.state == StateType.Last)
			{
				// Last step puts the default items back on layer 8 and lifts the hotkey block set
				// in SetupAvailableHotkeys.
				GameObject par;
				foreach (string tag in m_defaultItems)
				{
					par = GameObject.FindGameObjectWithTag(tag);
					this.SetLayerRecursively(par, 8); // layer 8 is the ui layer
				}
				PAC.Input.KeyConfig.Instance.ClearBlock("TutorialStateDisabler");
			}
			#endregion


			// Clearing m_tracked lets SetupTrackedItems rebuild it if this step is entered again.
			if (null != m_tracked)
			{
				for (int i = 0; i < m_tracked.Count; i++)
				{
					m_tracked[i].Destroy();
				}
				m_tracked.Clear();
				m_tracked = null;
			}

			this.fader.FadeEnded = null; // the fade-out must not run EnableInteraction again
			// Fades out from any visible alpha, a fade-in still in progress included.
			if (this.fader.Alpha > 0f)
			{
				this.fader.FadeOut(.25f);
			}
		}
	}
	/// <summary>
	/// Fires off an event to start the tutorial
	/// </summary>
	private void Show()
	{
		// Tracked items are built before fading so EnableInteraction can move them onto the
		// tutorial layer.
		this.SetupTrackedItems();
		PAC.GUI.GuiManager.Instance.Post<bool>(PAC.GUI.GuiMessages.ClearCommandSelection, true);

		m_bActive = true;

		if (this.TextLabel != null)
		{
			this.TextLabel.text = this.m_itemState.Description;
		}
		else if( !string.IsNullOrEmpty(m_itemState.Description) )
		{
			PAC.GUI.GuiManager.Instance.Post<string>(PAC.GUI.GuiMessages.ShowItemText, m_itemState.Description);
		}

		PAC.EventSystem.EventManager.Instance.Post(new PAC.GUI.Events.ActiveTutorialChanged(this.gameObject, m_itemState.ID));
		// When fading in from hidden, the next button stays disabled until the fade finishes and
		// EnableInteraction runs; an already visible panel is enabled at once.
		if (this.fader.Alpha == 0f)
		{
			if (m_nextButtonHandler != null)
			{
				m_nextButtonHandler.Mode = PAC.GUI.Objects.PacButton.ButtonMode.Disabled;
			}
			this.fader.FadeEnded = EnableInteraction;
			this.fader.FadeIn(.75f);
		}
		else
		{
			EnableInteraction(null);
		}

	}
	/// <summary>
	/// helper function to make sure things are done fading in.
	/// </summary>
	/// <param name="fader"></param>
	private void EnableInteraction(PAC.Utility.IFader fader)
	{
		if (m_nextButtonHandler != null)
		{
			m_nextButtonHandler.Mode = PAC.GUI.Objects.PacButton.ButtonMode.Up;
		}
		SetupAvailableHotkeys();
		this.ChangeLayersToTutorial();
	}
	/// <summary>
	/// Changes to the tutorial layer
	/// </summary>
	public void ChangeLayersToTutorial( bool forceall = false )
	{
		if (m_tracked != null)
		{
			foreach (var tracked in m_tracked)
			{
				tracked.ChangeLayerToTutorial();
			}
		}

		if (forceall)
		{
			GameObject par;
			foreach (string tag in m_defaultItems)
			{
				par = GameObject.FindGameObjectWithTag(tag);
				this.SetLayerRecursively(par, 10); // layer 10 is the tutorial layer
			}
			//for the first one, bring in the tutorial button
			this.SetLayerRecursively(this.gameObject, 10);
		}
	}
	/// <summary>
	/// Changes to default layer
	/// </summary>
	public void ResetLayers( bool forceall = false )
	{
		if (m_tracked != null)
		{
			foreach (var tracked in m_tracked)
			{
				tracked.ResetLayer();
			}
		}

		if (forceall)
		{
			GameObject par;
			foreach (string tag in m_defaultItems)
			{
				par = GameObject.FindGameObjectWithTag(tag);
				this.SetLayerRecursively(par, 8); // layer 8 is the ui layer
			}
			//for the last one, default so we deactivate
			this.SetLayerRecursively(this.gameObject, 0);
		}
	}
	/// <summary>
	/// Get all the tutorial items and setup their object layers
	/// Will only setup tutorial items once, objects will carry over to next state
	/// </summary>
	private void SetupTrackedItems()
	{
		// Built once per activation; a second Show before exit reuses the existing list.
		if (m_tracked != null)
			return;

		m_tracked = new System.Collections.Generic.List<TrackedObject>();

		//setup scene objects
		foreach(var sceneObj in SceneObjects)
		{
			// The object's current layer is recorded but ResetLayer ignores it and uses fixed
			// layers.
			m_tracked.Add(new TrackedObject( sceneObj, sceneObj.layer, TrackedObject.ObjectType.SceneItem ));
		}
		//setup ui objects
		GameObject ui;
		foreach(var uiObj in UIObjects)
		{
			ui = GameObject.FindGameObjectWithTag(uiObj);

			if (ui != null)
			{
				// Tags containing "Command" are treated as command buttons, which are highlighted
				// through the shared CommandPanel.
				if (uiObj.Contains("Command"))
				{
					m_tracked.Add(new TrackedObject(ui, ui.layer, TrackedObject.ObjectType.Command, uiObj));
				}
				else
				{
					m_tracked.Add(new TrackedObject(ui, ui.layer, TrackedObject.ObjectType.UI, uiObj));
				}
			}
		}

		//for the first one, wipeout everything else
		if (this.state == StateType.First)
		{
			GameObject par;
			foreach (string tag in m_defaultItems)
			{
				par = GameObject.FindGameObjectWithTag(tag);
				this.SetLayerRecursively(par, 10); // layer 10 is the tutorial layer
			}
		}
	}
	/// <summary>
	/// Blacklists all hotkeys, but the ones we want to allow the player to use
	/// </summary>
	private void SetupAvailableHotkeys()
	{
		//add allowable hotkeys
		this.AvailableHotkeys.Add("more");
		// These two entries are appended on every call, so repeated activations add duplicates to
		// the list passed to BlockHotkeys.
		this.AvailableHotkeys.Add("toggleGraphics");

		//block everything else
		PAC.Input.KeyConfig.Instance.BlockHotkeys("TutorialStateDisabler", this.AvailableHotkeys);
	}
	/// <summary>
	/// Sets all children to a specified layer
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="newLayer"></param>
	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}

		obj.layer = newLayer;

		foreach (var child in obj.transform)
		{
			// Skips destroyed children while walking the hierarchy.
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(((Transform)child).gameObject, newLayer);
		}
	}
	#endregion
	#region TriggerHandling


	private void TriggerHandler()
	{
		// Interface events are ignored until the panel has fully faded in, so a step cannot be
		// skipped mid-fade.
		if (fader.Alpha < 1f) return;
		var par = transform.parent.GetComponent<PAC.Main.PacSceneItem>();
		// Only advances when the parent item is still in the expected state, so a late or repeated
		// event does not jump two steps.
		if (par.CurrentState.Name == StateBeforeUIEvent)
		{
			par.ChangeState(StateAfterUIEvent, .5f);
		}
	}
	private void TriggerHandlerString(string arg1)
	{
		if (fader.Alpha < 1f) return;
		// Only the "spell" argument advances; other inventory toggles are ignored.
		if( arg1 == "spell")
		{
			var par = transform.parent.GetComponent<PAC.Main.PacSceneItem>();
			if (par.CurrentState.Name == StateBeforeUIEvent)
			{
				par.ChangeState(StateAfterUIEvent, .5f);
			}
		}
	}
	#endregion
}
