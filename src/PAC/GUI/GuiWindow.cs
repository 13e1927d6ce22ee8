using PAC.Main;

namespace PAC.GUI
{
    /// <summary>
    /// A window of the interface: its message handlers are added when it starts and removed when it is destroyed;
    /// Show and Hide open and close it.
    /// </summary>
    public class GuiWindow : PacBase
    {
        public enum WindowState { Open, Closed, DisplayStart, CloseStart, Active, Hidden, Showing, INWAITING, OUTAWAY }

        protected WindowState m_state = WindowState.Closed;

        protected override void DoStart()
        {
            base.DoStart();
            AddMessageHandlers();
        }

        protected override void DoDestroy()
        {
            RemoveMessageHandlers();
            base.DoDestroy();
        }

        protected virtual void AddMessageHandlers()
        {
        }

        protected virtual void RemoveMessageHandlers()
        {
        }

        public virtual void Show()
        {
            m_state = WindowState.Open;
        }

        public virtual void Hide()
        {
            m_state = WindowState.Closed;
        }
    }
}
