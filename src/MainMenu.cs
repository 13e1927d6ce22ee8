/*
 * Runs the main menu. It fades the panel in and enables its buttons when the fade ends, then sends
 * each click to loading the newest save, a dialog, the credits cutscene or shutdown. Buttons are
 * disabled while a launched dialog is open. They are enabled again only when that same dialog
 * closes, and the save list is then checked again.
 */
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.GUI.Windows.Events;
using PAC.Localization;
using PAC.Save;
using PAC.Scene;
using PAC.Scene.Handlers;
using PAC.UserProfile.Events;
using PAC.Utility;
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.Input;
using PAC.GameData.Serializables;

public class MainMenu : DialogController
{
    public PacButton ResumeButton;
    public PacButton LoadGameButton;
    public PacButton NewButton;
    public PacButton OptionsButton;
    public PacButton CreditsButton;
    public PacButton QuitButton;

    /// <summary>
    /// The newest save by LastModified, or null when none exist. CheckSaves sets it and the Resume
    /// click loads it.
    /// </summary>
    private GameSave m_latestSave;

    private FadingPanel m_fader;

    public float FadeTime = 1.0f;
    
    /// <summary>
    /// The ID of the most recently launched dialog, or empty when none is tracked.
    /// </summary>
    private string m_currentDialogID = string.Empty;

    protected override void DoAwake()
    {
        base.DoAwake();
        m_fader = GetComponent<FadingPanel>();
        m_fader.Alpha = 0.0f;

        EventManager.Instance.Post(new ActionQueueCompletedEvent());
    }

    protected override void DoStart()
    {
        base.DoStart();
        // Buttons stay disabled until OnFadeComplete switches them to OUTAWAY, so nothing can be
        // clicked during the fade-in.
        SetButtonMode(PacButton.ButtonMode.DISABLED);
        CheckSaves();

        ResumeButton.OnClickHandler = OnResumeClicked;
        LoadGameButton.OnClickHandler = OnLoadButtonClicked;
        NewButton.OnClickHandler = OnNewClicked;
        OptionsButton.OnClickHandler = OnOptionsClicked;
        CreditsButton.OnClickHandler = OnCreditsClicked;
        QuitButton.OnClickHandler = OnQuitButtonPressed;

        m_fader.FadeEnded = OnFadeComplete;
        m_fader.FadeIn(FadeTime);

        EventManager.Instance.Subscribe<DialogLaunched>(OnDialogLaunched);
        EventManager.Instance.Subscribe<DialogClosed>(OnDialogClosed);
    }

    protected override void DoDestroy()
    {
        base.DoDestroy();
        EventManager.Instance.Unsubscribe<DialogLaunched>(OnDialogLaunched);
        EventManager.Instance.Unsubscribe<DialogClosed>(OnDialogClosed);
    }
    
    private void CheckSaves()
    {
        m_latestSave = null;
        List<GameSave> saveFiles = SaveManager.Instance.GetSaveFiles(false);
        foreach (GameSave save in saveFiles)
        {
            // The comparison is strict, so among saves with equal timestamps the earliest one in
            // the list is kept.
            if(m_latestSave == null || save.Info.LastModified > m_latestSave.Info.LastModified)
            {
                m_latestSave = save;
            }
        }
        // Resume and Load are shown only when at least one save exists.
        bool resume = m_latestSave != null;
        ResumeButton.gameObject.SetActive(resume);
        LoadGameButton.gameObject.SetActive(resume);
    }

    private void OnDialogLaunched(DialogLaunched theEvent)
    {
        SetButtonMode(PacButton.ButtonMode.DISABLED);
        // Only the latest ID is kept. If a second dialog launches before the first closes, closing
        // the first no longer re-enables the buttons.
        m_currentDialogID = theEvent.DialogID;
    }

    private void OnDialogClosed(DialogClosed theEvent)
    {
        if(m_currentDialogID == theEvent.DialogID)
        {
            SetButtonMode(PacButton.ButtonMode.OUTAWAY);
            m_currentDialogID = string.Empty;
            // Checking again makes Resume and Load match the save files that exist after the
            // dialog.
            CheckSaves();
        }
    }

    private void OnFadeComplete(IFader fader)
    {
        SetButtonMode(PacButton.ButtonMode.OUTAWAY);
    }

    protected virtual void OnQuitButtonPressed(PacButton btn)
    {
        ShowShutDownDialog();
    }

    protected virtual void OnLoadButtonClicked(PacButton btn)
    {
        GuiManager.Instance.Post(GuiMessages.ShowLoadDialog);
    }

    protected virtual void OnResumeClicked(PacButton btn)
    {
        SetButtonMode(PacButton.ButtonMode.DISABLED);
        if(m_latestSave != null)
        {
            SceneTransitionHandler handler = new LoadGameHandler(m_latestSave);
            handler.Start();
        }
    }

    private void OnNewClicked(PacButton btn)
    {
        ShowNewGameDialog();
    }

    private void OnOptionsClicked(PacButton btn)
    {
        ShowOptionsDialog();
    }

    private void OnCreditsClicked(PacButton btn)
    {
        SetButtonMode(PacButton.ButtonMode.DISABLED);
        // The handler unsubscribes itself, so only the first ActionCompletedEvent after this point
        // reloads the menu scene.
        EventManager.Instance.Subscribe<ActionCompletedEvent>(OnCutSceneFinished);
        PlayCutScene cutsceneScriptCommand = new PlayCutScene();
        cutsceneScriptCommand.Name = "CinematicCredits";
        cutsceneScriptCommand.Execute(null);
    }

    public void SetButtonMode(PacButton.ButtonMode mode)
    {
        ResumeButton.Mode = mode;
        LoadGameButton.Mode = mode;
        NewButton.Mode = mode;
        OptionsButton.Mode = mode;
        CreditsButton.Mode = mode;
        QuitButton.Mode = mode;
    }

    private void OnCutSceneFinished(ActionCompletedEvent theEvent)
    {
        EventManager.Instance.Unsubscribe<ActionCompletedEvent>(OnCutSceneFinished);
        SceneTransitionHandler handler = new LoadSceneHandler("MainMenu", true, true, UILoadOption.LOAD, null, null);
        handler.Start();
    }
}
