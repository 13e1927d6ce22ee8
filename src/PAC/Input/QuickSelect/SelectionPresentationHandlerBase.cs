using PAC.Main;

namespace PAC.Input.QuickSelect
{
    public abstract class SelectionPresentationHandlerBase : PAC.Main.PacBase
    {
        protected bool Selected { get; }
        protected abstract void UpdatePresentation();
    }
}
