using PAC.EventSystem;
using PAC.GUI.Windows.Events;
using PAC.Main;
using PAC.Utility;
using System.Collections.Generic;

namespace PAC.GUI.Windows
{
    /// <summary>
    /// A modal dialog: Show activates it and fades its panels in (DialogLaunched), Hide fades them out and
    /// HideComplete deactivates it (DialogClosed). A dialog destroyed while shown (a scene load before its hide
    /// completed) still posts DialogClosed. Its dialog ID is its type name.
    /// </summary>
    public class DialogBase : PAC.Main.PacBase
    {
        public float FadeTime = 0.5f;
        // The panels faded with the dialog, set in the scene.
        public List<FadingPanel> FaderPanels = new List<FadingPanel>();

        private int m_fading;
        private bool m_shown;

        public string DialogID
        {
            get { return GetType().Name; }
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
            m_shown = true;
            foreach (FadingPanel panel in FaderPanels)
            {
                panel.Alpha = 0f;
                panel.FadeIn(FadeTime);
            }
            EventManager.Instance.Post(new DialogLaunched(DialogID));
        }

        public virtual void Hide()
        {
            m_fading = FaderPanels.Count;
            if (m_fading == 0)
            {
                HideComplete();
            }
            foreach (FadingPanel panel in FaderPanels)
            {
                panel.FadeEnded = OnPanelFadedOut;
                panel.FadeOut(FadeTime);
            }
        }

        protected virtual void HideComplete()
        {
            gameObject.SetActive(false);
            m_shown = false;
            EventManager.Instance.Post(new DialogClosed(DialogID));
        }

        protected override void DoDestroy()
        {
            base.DoDestroy();
            if (m_shown)
            {
                EventManager.Instance.Post(new DialogClosed(DialogID));
            }
        }

        private void OnPanelFadedOut(IFader fader)
        {
            ((FadingPanel)fader).FadeEnded = null;
            if (--m_fading == 0)
            {
                HideComplete();
            }
        }
    }
}
