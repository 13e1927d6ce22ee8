/*
 * Loads the fixed "Quicksave" slot when the "load" key is pressed. Event handlers keep flags for
 * being in a game, changing scenes, having a dialog open and iron man mode. The load runs only
 * when all four allow it and no commands are in progress.
 */
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.GUI.Windows.Events;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using PAC.Utility;
using UnityEngine;

public class QuickLoad : PacBase
{
	private bool m_changingScenes;

	private bool m_inGame;

	private bool m_inMenu;

	private bool m_ironMan;

	private ICommandHandler m_commander;

	private bool AllowQuickLoad
	{
		get
		{
			// m_commander is read here, so this must not be evaluated before DoStart has set it.
			return !m_changingScenes && m_inGame && !m_commander.ActionsInProgress && !m_inMenu;
		}
	}

	protected override void DoAwake()
	{
		// Subscribing in Awake lets the flags follow events from the earliest point.
		EventManager.Instance.Subscribe<EventNewGameStarted>(OnNewGameStarted);
		EventManager.Instance.Subscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
		EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnNewSceneLoaded);
		EventManager.Instance.Subscribe<GameUnloading>(OnGameUnloading);
		EventManager.Instance.Subscribe<DialogLaunched>(OnDialogLaunched);
		EventManager.Instance.Subscribe<DialogClosed>(OnDialogClosed);
		EventManager.Instance.Subscribe<GameLoaded>(OnGameLoaded);
	}

	protected override void DoStart()
	{
		m_commander = GameController.Instance.CommandHandler;
		// The key handler is registered only after m_commander is set, so a key press cannot reach
		// a null commander.
		KeyConfig.Instance.AddHandler("load", OnQuickLoad);
	}

	protected override void DoDestroy()
	{
		KeyConfig.Instance.RemoveHandler("load");
		EventManager.Instance.Unsubscribe<EventNewGameStarted>(OnNewGameStarted);
		EventManager.Instance.Unsubscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
		EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnNewSceneLoaded);
		EventManager.Instance.Unsubscribe<GameUnloading>(OnGameUnloading);
		EventManager.Instance.Unsubscribe<DialogLaunched>(OnDialogLaunched);
		EventManager.Instance.Unsubscribe<DialogClosed>(OnDialogClosed);
		EventManager.Instance.Unsubscribe<GameLoaded>(OnGameLoaded);
		m_commander = null;
	}

	private void OnQuickLoad(string action, KeyCode key)
	{
		if (AllowQuickLoad)
		{
			// In iron man mode a message is shown and nothing is loaded.
			if (m_ironMan)
			{
				GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);
				GuiManager.Instance.Post(GuiMessages.ShowItemText, DefaultStringGenerator.Instance.GetMessage(DefaultStringGenerator.QUICKLOAD_CANT_IRONMAN, string.Empty), true);
				return;
			}
			// This is the same ID that QuickSave writes; if no such save exists, the key does
			// nothing.
			GameSave saveFile = SaveManager.Instance.GetSaveFile("Quicksave");
			if (saveFile != null)
			{
				SaveSystem.Instance.Load(saveFile);
				// Load fills SaveSystem's data first, so CurrentSceneID is the loaded game's
				// scene, which is then queued for a restart load.
				EventManager.Instance.Post(new QueueActionEvent(new LoadScene(SaveSystem.Instance.Data.CurrentSceneID, string.Empty, UILoadOption.Restart, false, true)));
			}
		}
	}

	private void OnNewGameStarted(EventNewGameStarted theEvent)
	{
		m_inGame = true;
		// Iron man mode is read whenever a game starts or loads, and cleared on unload.
		m_ironMan = SaveSystem.Instance.Data.IronManMode;
	}

	private void OnGameLoaded(GameLoaded theEvent)
	{
		m_inGame = true;
		m_ironMan = SaveSystem.Instance.Data.IronManMode;
	}

	private void OnGameUnloading(GameUnloading theEvent)
	{
		m_inGame = false;
		m_ironMan = false;
	}

	private void OnSceneChangeStarted(SceneChangeStartedEvent theEvent)
	{
		m_changingScenes = true;
	}

	private void OnNewSceneLoaded(SceneChangeCompleteEvent theEvent)
	{
		m_changingScenes = false;
	}

	private void OnDialogLaunched(DialogLaunched theEvent)
	{
		m_inMenu = true;
	}

	private void OnDialogClosed(DialogClosed theEvent)
	{
		m_inMenu = false;
	}
}
