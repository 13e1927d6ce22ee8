using PAC.GUI;
using PAC.Utility;
using UnityEngine;

/// <summary>
/// Fades the NGUI widget on its object in or out over time; FadeEnded is called when a fade is done.
/// </summary>
public class FadingWidget : UnityEngine.MonoBehaviour, PAC.Utility.IFader
{
    private UIWidget m_widget;
    private float m_target;
    private float m_speed;
    private bool m_fading;

    public Callback<IFader> FadeEnded { get; set; }

    public float Alpha
    {
        get { return Widget.alpha; }
        set
        {
            m_fading = false;
            Widget.alpha = value;
        }
    }

    private UIWidget Widget
    {
        get
        {
            if (m_widget == null)
            {
                m_widget = GetComponent<UIWidget>();
            }
            return m_widget;
        }
    }

    public void FadeIn(float duration)
    {
        FadeTo(1f, duration);
    }

    public void FadeOut(float duration)
    {
        FadeTo(0f, duration);
    }

    private void FadeTo(float alpha, float duration)
    {
        m_target = alpha;
        m_speed = duration > 0f ? 1f / duration : float.PositiveInfinity;
        m_fading = true;
    }

    private void Update()
    {
        if (m_fading)
        {
            Widget.alpha = Mathf.MoveTowards(Widget.alpha, m_target, m_speed * Time.deltaTime);
            if (Widget.alpha == m_target)
            {
                m_fading = false;
                if (FadeEnded != null)
                {
                    FadeEnded(this);
                }
            }
        }
    }
}
