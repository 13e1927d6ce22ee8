using PAC.GUI;
using PAC.Main;
using PAC.Utility;
using UnityEngine;

/// <summary>
/// Fades the UIPanel on its object (or, with none, the widgets on and under it) in and out over time; FadeEnded is called when a fade ends.
/// </summary>
public class FadingPanel : PAC.Main.PacBase, PAC.Utility.IFader
{
    private float m_alpha = 1f;
    private float m_target;
    private float m_speed;
    private bool m_fading;

    public Callback<IFader> FadeEnded { get; set; }

    /// <summary>
    /// Setting the alpha applies it at once and stops a running fade.
    /// </summary>
    public float Alpha
    {
        get { return m_alpha; }
        set
        {
            m_fading = false;
            Apply(value);
        }
    }

    // Starts from the alpha that the scene gives its panel (or widgets).
    protected override void DoAwake()
    {
        base.DoAwake();
        UIPanel panel = GetComponent<UIPanel>();
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
        if (panel != null)
        {
            m_alpha = panel.alpha;
        }
        else if (widgets.Length > 0)
        {
            m_alpha = widgets[0].alpha;
        }
    }

    public void FadeIn(float duration)
    {
        Fade(1f, duration);
    }

    public void FadeOut(float duration)
    {
        Fade(0f, duration);
    }

    private void Fade(float target, float duration)
    {
        m_target = target;
        m_speed = duration > 0f ? 1f / duration : float.MaxValue;
        m_fading = true;
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (!m_fading)
        {
            return;
        }
        Apply(Mathf.MoveTowards(m_alpha, m_target, m_speed * Time.deltaTime));
        if (m_alpha == m_target)
        {
            m_fading = false;
            if (FadeEnded != null)
            {
                FadeEnded(this);
            }
        }
    }

    private void Apply(float alpha)
    {
        m_alpha = alpha;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = alpha;
            return;
        }
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
        {
            widget.alpha = alpha;
        }
    }
}
