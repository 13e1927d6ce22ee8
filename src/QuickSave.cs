/*
 * Writes the game to the fixed "Quicksave" slot when the "save" key is pressed. The same event
 * flags as QuickLoad gate it, and the same iron man refusal applies. Each save builds the save
 * metadata, stores a scaled screenshot from the scene camera under the save ID, writes the save
 * through SaveSystem, and then shows a confirmation.
 */
using System.Linq;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.GUI.Windows.Events;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using PAC.Utility;
using UnityEngine;

public class QuickSave : PacBase
{
	private const float BufferTime = 1f;

	private bool m_changingScenes;

	private bool m_inGame;

	private bool m_inMenu;

	private bool m_ironMan;

	private ICommandHandler m_commander;

	private bool AllowQuickSave
	{
		get
		{
			// As in QuickLoad, it needs m_commander, which DoStart sets before the key handler
			// exists.
			return !m_changingScenes && m_inGame && !m_commander.ActionsInProgress && !m_inMenu;
		}
	}

	protected override void DoAwake()
	{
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
		// Registered after m_commander is set, so the gate never runs with a null commander.
		KeyConfig.Instance.AddHandler("save", OnQuickSave);
	}

	protected override void DoDestroy()
	{
		KeyConfig.Instance.RemoveHandler("save");
		EventManager.Instance.Unsubscribe<EventNewGameStarted>(OnNewGameStarted);
		EventManager.Instance.Unsubscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
		EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnNewSceneLoaded);
		EventManager.Instance.Unsubscribe<GameUnloading>(OnGameUnloading);
		EventManager.Instance.Unsubscribe<DialogLaunched>(OnDialogLaunched);
		EventManager.Instance.Unsubscribe<DialogClosed>(OnDialogClosed);
		EventManager.Instance.Unsubscribe<GameLoaded>(OnGameLoaded);
		m_commander = null;
	}

	private void OnQuickSave(string action, KeyCode key)
	{
		if (AllowQuickSave)
		{
			// In iron man mode a message is shown and nothing is written.
			if (m_ironMan)
			{
				GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);
				GuiManager.Instance.Post(GuiMessages.ShowItemText, DefaultStringGenerator.Instance.GetMessage(DefaultStringGenerator.QUICKSAVE_CANT_IRONMAN, string.Empty), true);
				return;
			}
			// The ID is fixed, so every quick save goes to the same slot that QuickLoad reads.
			GameSave gameSave = new GameSave();
			gameSave.ID = "Quicksave";
			gameSave.Player = "Default";
			gameSave.Location = SceneManager.Instance.CurrentScene.Name;
			gameSave.Difficulty = SaveSystem.Instance.Data.Difficulty;
			gameSave.TotalPlayTime = SaveSystem.Instance.Data.TotalPlayTime;
			gameSave.Turns = SaveSystem.Instance.Data.NumTurns;
			gameSave.Info = new FileData();
			// The file name is taken from the GameSave's ToString after its other fields are
			// filled.
			gameSave.Info.FileName = gameSave.ToString();
			gameSave.Info.Extension = ".pac";
			gameSave.Info.Directory = SaveManager.Instance.SavePath;
			// Find returns null if no camera is named "SceneCamera".
			Snapshot snapshot = new Snapshot(Camera.allCameras.ToList().Find((Camera c) => c.name == "SceneCamera"));
			// Taken at 1920x1080 and scaled by 0.15, which gives 288x162, then saved under the
			// save ID and released before the game data is written.
			snapshot.Take(1920, 1080, TextureFormat.RGB24);
			snapshot.Scale(0.15f);
			snapshot.Save(gameSave.ID);
			snapshot.Cleanup();
			// The game data is written only after the screenshot has been stored.
			SaveSystem.Instance.Save(gameSave);
			GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);
			GuiManager.Instance.Post(GuiMessages.ShowItemText, DefaultStringGenerator.Instance.GetMessage(DefaultStringGenerator.GAME_SAVED, string.Empty), true);
		}
	}

	private void OnNewGameStarted(EventNewGameStarted theEvent)
	{
		m_inGame = true;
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
