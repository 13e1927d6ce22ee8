/*
 * A PacButton that also holds a reference to an NGUI UIImageButton.
 */
namespace PAC.GUI.Objects
{
    public class NguiImageButton : PAC.GUI.Objects.PacButton
    {
        public UIImageButton Button;
    }
}
