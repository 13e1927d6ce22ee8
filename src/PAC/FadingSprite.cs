using UnityEngine;

public class FadingSprite : UnityEngine.MonoBehaviour
{
    public float Alpha { get; set; }
    public void FadeIn(float duration) { }
    public void FadeOut(float duration, float delay = 0) { }
}
