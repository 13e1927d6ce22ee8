using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// A window whose UIPanel fades in when shown (Showing, then Active once opaque) and out when hidden.
    /// </summary>
    public class FadingWindow : PAC.GUI.GuiWindow
    {
        public float FadeDuration = 0.25f;

        protected void SetAlpha(float alpha)
        {
            GetComponent<UIPanel>().alpha = alpha;
        }

        public override void Show()
        {
            base.Show();
            m_state = WindowState.Showing;
        }

        public override void Hide()
        {
            base.Hide();
            m_state = WindowState.Hidden;
        }

        protected override void DoUpdate()
        {
            base.DoUpdate();
            UIPanel panel = GetComponent<UIPanel>();
            if (m_state == WindowState.Showing || m_state == WindowState.Hidden)
            {
                panel.alpha = Mathf.MoveTowards(panel.alpha, m_state == WindowState.Showing ? 1f : 0f, Time.deltaTime / FadeDuration);
            }
            if (m_state == WindowState.Showing && panel.alpha >= 1f)
            {
                m_state = WindowState.Active;
            }
        }
    }
}
