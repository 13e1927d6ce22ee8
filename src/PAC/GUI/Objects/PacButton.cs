/*
 * Turns NGUI messages on its object into calls to the assigned handlers. Each call is dropped
 * while the mode disables the button or when no handler is set, and setting Mode also syncs the
 * UIButton's isEnabled.
 */
using PAC.GUI;
using PAC.Main;

namespace PAC.GUI.Objects
{
    /// <summary>
    /// A button fed by NGUI's OnClick, OnDoubleClick and OnHover messages; a disabled button ignores them.
    /// </summary>
    public class PacButton : PAC.Main.PacBase
    {
        public enum ButtonMode { Active, Disabled, DISABLED, OUTAWAY, Up }

        private ButtonMode m_mode = ButtonMode.Active;

        /// <summary>
        /// Each handler is a single assignable callback, so assigning one replaces any earlier
        /// handler.
        /// </summary>
        public Callback<PacButton> OnClickHandler { get; set; }
        public Callback<PacButton> OnDoubleClickHandler { get; set; }
        public Callback<PacButton, bool> OnOverHandler { get; set; }

        /// <summary>
        /// Disabled and DISABLED disable the button (and the NGUI button on it); any other mode enables it.
        /// </summary>
        public virtual ButtonMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                // Looked up on each set; without a UIButton only m_mode changes.
                UIButton button = GetComponent<UIButton>();
                if (button != null)
                {
                    button.isEnabled = IsEnabled;
                }
            }
        }

        public string Text
        {
            get
            {
                UILabel label = GetComponentInChildren<UILabel>();
                // Empty string when no UILabel is found under the object.
                return label != null ? label.text : string.Empty;
            }
        }

        private bool IsEnabled
        {
            // Active, OUTAWAY and Up all count as enabled.
            get { return Mode != ButtonMode.Disabled && Mode != ButtonMode.DISABLED; }
        }

        private void OnClick()
        {
            // A disabled button drops the click entirely; it is not stored for later.
            if (IsEnabled && OnClickHandler != null)
            {
                OnClickHandler(this);
            }
        }

        private void OnDoubleClick()
        {
            if (IsEnabled && OnDoubleClickHandler != null)
            {
                OnDoubleClickHandler(this);
            }
        }

        private void OnHover(bool isOver)
        {
            if (IsEnabled && OnOverHandler != null)
            {
                OnOverHandler(this, isOver);
            }
        }
    }
}
