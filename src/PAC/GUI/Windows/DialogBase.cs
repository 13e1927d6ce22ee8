using PAC.Main;
using System.Collections.Generic;

namespace PAC.GUI.Windows
{
    public class DialogBase : PAC.Main.PacBase
    {
        protected List<FadingPanel> FaderPanels;
        public virtual void Hide() { }
        protected virtual void HideComplete() { }
    }
}
