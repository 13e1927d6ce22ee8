/*
 * Runs a two-step new-game dialog: a first panel picks a normal or classic experience, and for
 * classic a second panel picks Easy, Medium or Hard with an optional iron-man mode. Checking a box
 * swaps localized description text into the panel's body label. The controller wires each panel's
 * OK and Cancel callbacks and cross-fades between panels by chaining FadeEnded handlers. It stores
 * the confirmed difficulty as a string, and Hide starts a game through the registered
 * INewGameCreator only when that string is non-empty, so a cancel just closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using PAC;
using PAC.GUI;
using PAC.GUI.Windows;
using PAC.GUI.Objects;
using PAC.Main;
using PAC.Utility;
using PAC.Save;

public class NguiWindow : GuiWindow
{
    /// <summary>
    /// The UIPanel on the same GameObject, cached in DoStart; it stays null until DoStart has run.
    /// </summary>
    protected UIPanel m_panel;

    protected override void DoStart()
    {
        m_panel = GetComponent<UIPanel>();

        base.DoStart();
    }
}

/// <summary>
/// First dialog step: its checkboxes set the body description, and OK and Cancel forward to
/// callbacks set by the controller.
/// </summary>
public class GameTypeWindow : FadingPanel
{
    public PacLabel Title;
    public PacLabel Body;
    public PacButton OkButton;
    public PacButton CancelButton;
    public PacCheckbox Normal;
    public PacCheckbox Classic;
    /// <summary>
    /// Set by NewGameDialogController.DoAwake and invoked with no null check, so both callbacks
    /// must be assigned before a button can be clicked.
    /// </summary>
    public Callback OnOkCallback;
    public Callback OnCancelCallback;

    protected override void DoAwake()
    {
        base.DoAwake();

        Title.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_experience_title", string.Empty);
        OkButton.OnClickHandler = OnOkClicked;
        CancelButton.OnClickHandler = OnCancelClicked;
        Normal.OnCheckedHandler = OnNormalChecked;
        Classic.OnCheckedHandler = OnClassicChecked;
    }

    private void OnNormalChecked(bool isChecked)
    {
        // Unchecking does nothing, so the body keeps the text written by the last box that became
        // checked.
        if (!isChecked)
        {
            return;
        }
        Body.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_experience_normal", string.Empty);
    }

    private void OnClassicChecked(bool isChecked)
    {
        if (!isChecked)
        {
            return;
        }
        Body.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_experience_classic", string.Empty);
    }

    private void OnOkClicked(PacButton btn)
    {
        OnOkCallback();
    }

    private void OnCancelClicked(PacButton btn)
    {
        OnCancelCallback();
    }
}

/// <summary>
/// Second dialog step for the classic experience: each difficulty box writes its description, with
/// the iron-man text appended while IronMan is checked.
/// </summary>
public class ClassicWindow : FadingPanel
{
    public PacLabel Title;
    public PacLabel Body;
    public PacButton OkButton;
    public PacButton CancelButton;
    public PacCheckbox Easy;
    public PacCheckbox Medium;
    public PacCheckbox Hard;
    public PacCheckbox IronMan;
    public Callback OnOkCallback;
    public Callback OnCancelCallback;

    protected override void DoAwake()
    {
        base.DoAwake();

        Title.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_title", string.Empty);
        OkButton.OnClickHandler = OnOkClicked;
        CancelButton.OnClickHandler = OnCancelClicked;
        Easy.OnCheckedHandler = OnEasyChecked;
        Medium.OnCheckedHandler = OnMediumChecked;
        Hard.OnCheckedHandler = OnHardChecked;
        IronMan.OnCheckedHandler = OnIronManChecked;
        // Calls the Easy handler directly so the body has text when the panel opens; this does not
        // change Easy's checked state.
        OnEasyChecked(true);
    }

    private void OnEasyChecked(bool isChecked)
    {
        if (!isChecked)
        {
            return;
        }

        Body.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_easy", string.Empty);

        // For example, Medium chosen while iron-man is already on gives the medium text followed
        // by the iron-man text.
        if (IronMan.IsChecked)
        {
            Body.Text += DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_ironman", string.Empty);
        }
    }

    private void OnMediumChecked(bool isChecked)
    {
        if (!isChecked)
        {
            return;
        }
        Body.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_medium", string.Empty);

        if (IronMan.IsChecked)
        {
            Body.Text += DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_ironman", string.Empty);
        }
    }

    private void OnHardChecked(bool isChecked)
    {
        if (!isChecked)
        {
            return;
        }
        Body.Text = DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_hard", string.Empty);

        if (IronMan.IsChecked)
        {
            Body.Text += DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_ironman", string.Empty);
        }
    }

    private void OnIronManChecked(bool isChecked)
    {
        ApplyIronManText();
    }

    /// <summary>
    /// When IronMan becomes checked, the iron-man text is appended to the current body. When it is
    /// unchecked, the body is rebuilt from the checked difficulty's handler, which leaves the
    /// suffix off because IronMan.IsChecked is now false. If neither Easy nor Medium is checked,
    /// Hard is used.
    /// </summary>
    private void ApplyIronManText()
    {
        if (IronMan.IsChecked)
        {
            Body.Text += DefaultStringGenerator.Instance.GetMessage("def_newgame_classic_ironman", string.Empty);
        }
        else if (Easy.IsChecked)
        {
            OnEasyChecked(true);
        }
        else if (Medium.IsChecked)
        {
            OnMediumChecked(true);
        }
        else
        {
            OnHardChecked(true);
        }
    }

    private void OnOkClicked(PacButton btn)
    {
        OnOkCallback();
    }

    private void OnCancelClicked(PacButton btn)
    {
        OnCancelCallback();
    }
}

/// <summary>
/// Owns both panels and turns their OK and Cancel events into panel fades, a difficulty choice and,
/// on Hide, a new game.
/// </summary>
public class NewGameDialogController : DialogBase
{
    public GameTypeWindow type;
    public ClassicWindow classic;

    /// <summary>
    /// Empty means nothing has been confirmed. It is set to "Casual", "Easy", "Medium" or "Hard"
    /// just before Hide, which reads it to decide whether to create a game.
    /// </summary>
    private string difficulty = string.Empty;

    protected override void DoAwake()
    {
        base.DoAwake();

        // The classic panel starts invisible, so only the type panel shows when the dialog opens.
        classic.Alpha = 0.0f;
        type.OnOkCallback = OnTypeOk;
        type.OnCancelCallback = OnTypeCancel;
        classic.OnOkCallback = OnClassicOk;
        classic.OnCancelCallback = OnClassicCancel;
    }

    protected override void HideComplete()
    {
        base.HideComplete();
        if (string.IsNullOrEmpty(difficulty)) return; // no selection
    }

    public override void Hide()
    {
        base.Hide();

        // Cancel on the type panel reaches here with difficulty still empty.
        if (string.IsNullOrEmpty(difficulty)) 
            return; // no selection - user has cancelled

        // Difficulty is not empty - new game is confirmed!
        INewGameCreator newGame = GameController.Instance.GetObject<INewGameCreator>();
        if (newGame != null)
            newGame.CreateGame( new NewGameData(difficulty) {TutorialMode = false, IronManMode = type.Classic.IsChecked && classic.IronMan.IsChecked} );
    }

    private void OnTypeOk()
    {
        // Classic leads to the second panel: the type panel fades out over half a second, and
        // OnTypeFadeOutComplete then fades the classic panel in.
        if (type.Classic.IsChecked)
        {
            type.FadeOut(0.5f);
            type.FadeEnded = OnTypeFadeOutComplete;
        }
        else
        {
            // Both buttons are disabled so the panel can't be confirmed again while the dialog
            // hides.
            type.OkButton.Mode = PacButton.ButtonMode.DISABLED;
            type.CancelButton.Mode = PacButton.ButtonMode.DISABLED;
            difficulty = "Casual";
            Hide();
        }
    }

    private void OnTypeCancel()
    {
        Hide();
    }

    private void OnClassicOk()
    {
        classic.OkButton.Mode = PacButton.ButtonMode.DISABLED;
        classic.CancelButton.Mode = PacButton.ButtonMode.DISABLED;

        // Easy gives "Easy", Medium gives "Medium", and anything else, including no box checked,
        // gives "Hard".
        if (classic.Easy.IsChecked)
        {
            difficulty = "Easy";
        }
        else if (classic.Medium.IsChecked)
        {
            difficulty = "Medium";
        }
        else
        {
            difficulty = "Hard";
        }
        Hide();
    }

    private void OnClassicCancel()
    {
        // Goes back to the type panel without calling Hide; OnClassicFadeOutComplete fades the
        // type panel in again.
        classic.FadeOut(0.5f);
        classic.FadeEnded = OnClassicFadeOutComplete;
        // Removed from FaderPanels here and added back in OnTypeFadeOutComplete, so the classic
        // panel is listed only while it is the one on show.
        FaderPanels.Remove(classic);
    }

    private void OnClassicFadeOutComplete(IFader fader)
    {
        type.FadeIn(0.5f);
        // The handler clears itself so later classic fades don't trigger it again.
        classic.FadeEnded = null;
    }

    private void OnTypeFadeOutComplete(IFader fader)
    {
        classic.FadeIn(0.5f);
        FaderPanels.Add(classic);
        // The handler clears itself so a later type fade doesn't bring the classic panel back.
        type.FadeEnded = null;
    }
}
