namespace PAC.GUI
{
    public class FadingWindow : PAC.GUI.GuiWindow
    {
        protected void SetAlpha(float alpha) { }
    }
}
