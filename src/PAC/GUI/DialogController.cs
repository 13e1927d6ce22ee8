/*
 * The three methods are protected, so only subclasses call them, and each calls Show on the dialog
 * assigned to its field in the scene.
 */
using PAC.GUI.Windows;
using PAC.Main;

namespace PAC.GUI
{
    /// <summary>
    /// Opens the dialogs that the scene gives it.
    /// </summary>
    public class DialogController : PAC.Main.PacBase
    {
        public DialogBase NewGameDialog;
        public DialogBase OptionsDialog;
        public DialogBase ShutDownDialog;

        protected void ShowNewGameDialog()
        {
            NewGameDialog.Show();
        }

        protected void ShowOptionsDialog()
        {
            OptionsDialog.Show();
        }

        protected void ShowShutDownDialog()
        {
            ShutDownDialog.Show();
        }
    }
}
