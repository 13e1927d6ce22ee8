using PAC.GUI;
using PAC.Main;

namespace PAC.GUI.Objects
{
    public class PacButton : PAC.Main.PacBase
    {
        public virtual PacButton.ButtonMode Mode { get; set; }
        public string Text { get; }
        public Callback<PacButton> OnClickHandler { get; set; }
        public Callback<PacButton> OnDoubleClickHandler { get; set; }
        public Callback<PacButton, bool> OnOverHandler { get; set; }
        public enum ButtonMode { Active, Disabled, DISABLED, OUTAWAY, Up }
    }
}
