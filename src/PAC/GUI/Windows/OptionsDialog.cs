/*
 * Copies values between the settings and its controls. Show fills every checkbox and scroll bar
 * from the settings, and the close button writes them back, saves and hides. Hiding by any other
 * path writes nothing, and the next Show reloads the stored values.
 */
using PAC.EventSystem;
using PAC.GUI.Objects;
using PAC.GUI.Windows.Events;
using PAC.Settings;
using PAC.Settings.Serializables;

namespace PAC.GUI.Windows
{
    /// <summary>
    /// Options dialog: each checkbox and scroll bar under it is named after the boolean or float setting it edits;
    /// the close button writes them into the settings and saves them.
    /// </summary>
    public class OptionsDialog : DialogBase
    {
        public PacButton CloseButton;

        protected override void DoAwake()
        {
            base.DoAwake();
            CloseButton.OnClickHandler = OnCloseClicked;
        }

        public override void Show()
        {
            base.Show();
            Transfer(false);
        }

        public override void Hide()
        {
            base.Hide();
            // Posted after base.Hide returns: with fading panels the dialog is still closing, with
            // none DialogClosed was already posted.
            EventManager.Instance.Post(new OptionsWindowClosing());
        }

        private void OnCloseClicked(PacButton btn)
        {
            // Controls go into the settings before Save, so the saved settings hold the edited
            // values.
            Transfer(true);
            SettingsManager.Instance.Save();
            Hide();
        }

        private void Transfer(bool toSettings)
        {
            foreach (UICheckbox box in GetComponentsInChildren<UICheckbox>(true))
            {
                // A checkbox named "Sound" reads and writes the BooleanSetting "Sound"; scroll
                // bars map to FloatSettings the same way.
                BooleanSetting setting = SettingsManager.Instance.GetSetting<BooleanSetting>(box.name);
                if (toSettings)
                {
                    setting.Value = box.isChecked;
                }
                else
                {
                    box.isChecked = setting.Value;
                }
            }
            foreach (UIScrollBar bar in GetComponentsInChildren<UIScrollBar>(true))
            {
                FloatSetting setting = SettingsManager.Instance.GetSetting<FloatSetting>(bar.name);
                if (toSettings)
                {
                    setting.Value = bar.scrollValue;
                }
                else
                {
                    bar.scrollValue = setting.Value;
                }
            }
        }
    }
}
