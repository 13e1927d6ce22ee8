using PAC.Main;

namespace PAC.GUI
{
    public class DialogController : PAC.Main.PacBase
    {
        protected void ShowNewGameDialog() { }
        protected void ShowOptionsDialog() { }
        protected void ShowShutDownDialog() { }
    }
}
