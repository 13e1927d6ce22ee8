/*
 * Binds its two buttons in DoAwake, so both must be assigned before the dialog wakes.
 */
using PAC.GUI.Objects;
using UnityEngine;

namespace PAC.GUI.Windows
{
    /// <summary>
    /// Asks before quitting: confirm quits the application, cancel closes the dialog.
    /// </summary>
    public class ShutDownDialog : DialogBase
    {
        public PacButton ConfirmButton;
        public PacButton CancelButton;

        protected override void DoAwake()
        {
            base.DoAwake();
            ConfirmButton.OnClickHandler = OnConfirmClicked;
            CancelButton.OnClickHandler = OnCancelClicked;
        }

        private void OnConfirmClicked(PacButton btn)
        {
            // Application.Quit is ignored in the Unity editor and only ends a built player.
            Application.Quit();
        }

        private void OnCancelClicked(PacButton btn)
        {
            Hide();
        }
    }
}
