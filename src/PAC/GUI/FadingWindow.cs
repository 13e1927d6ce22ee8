/*
 * Moves the UIPanel's alpha one step each update, toward 1 after Show and toward 0 after Hide. The
 * state becomes Active once the panel is fully opaque. Show and Hide set their own states after
 * the base call, replacing the Open and Closed states that GuiWindow sets.
 */
using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// A window whose UIPanel fades in after Show (Showing, then Active once opaque) and out after Hide.
    /// </summary>
    public class FadingWindow : PAC.GUI.GuiWindow
    {
        public float FadeDuration = 0.25f;

        private bool m_shown;

        protected void SetAlpha(float alpha)
        {
            GetComponent<UIPanel>().alpha = alpha;
        }

        public override void Show()
        {
            base.Show();
            m_shown = true;
            m_state = WindowState.Showing;
        }

        public override void Hide()
        {
            base.Hide();
            m_shown = false;
            m_state = WindowState.Hidden;
        }

        protected override void DoUpdate()
        {
            base.DoUpdate();
            UIPanel panel = GetComponent<UIPanel>();
            // In Hidden the target is 0 because m_shown is false; once the window is Active, the
            // alpha is no longer touched.
            if ((m_state == WindowState.Showing && m_shown) || m_state == WindowState.Hidden)
            {
                // The step is deltaTime / FadeDuration: with the default 0.25 s and 1/30 s frames
                // it is about 0.133, so a fade from 0 reaches 1 on the eighth frame.
                panel.alpha = Mathf.MoveTowards(panel.alpha, m_shown ? 1f : 0f, Time.deltaTime / FadeDuration);
            }
            if (m_state == WindowState.Showing && panel.alpha >= 1f)
            {
                m_state = WindowState.Active;
            }
        }
    }
}
