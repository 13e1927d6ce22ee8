using PAC.GUI;
using PAC.Utility;
using UnityEngine;

public class FadingWidget : UnityEngine.MonoBehaviour, PAC.Utility.IFader
{
    public float Alpha { get; set; }
    public Callback<IFader> FadeEnded { get; set; }
    public void FadeIn(float duration) { }
    public void FadeOut(float duration) { }
}
