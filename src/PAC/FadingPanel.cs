using PAC.GUI;
using PAC.Main;
using PAC.Utility;

public class FadingPanel : PAC.Main.PacBase, PAC.Utility.IFader
{
    public float Alpha { get; set; }
    public Callback<IFader> FadeEnded { get; set; }
    public void FadeIn(float duration) { }
    public void FadeOut(float duration) { }
}
