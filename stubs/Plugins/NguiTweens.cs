// Small working replacement for NGUI's tweeners (UITweener, TweenPosition, TweenScale, TweenAlpha), written from their callers here.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style;
    public float duration;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float m_factor;
    private float m_direction = 1f;

    // Advances the factor by Time.deltaTime / duration.
    void Update()
    {
        // Steps on Time.deltaTime alone; NGUI's tweener by default ignores the time scale and
        // steps on real time, so a paused or slowed game still moves its tweens there but not
        // here.
        m_factor += m_direction * (duration > 0f ? 1f / duration : 1000f) * Time.deltaTime;
        if (style == Style.PingPong && (m_factor > 1f || m_factor < 0f))
        {
            m_factor = m_factor > 1f ? 1f - (m_factor - Mathf.Floor(m_factor)) : -m_factor - Mathf.Floor(-m_factor);
            m_direction = -m_direction;
        }
        if (style == Style.Once && (m_factor > 1f || m_factor < 0f))
        {
            m_factor = Mathf.Clamp01(m_factor);
            Sample(m_factor, true);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            // A callback may have restarted the tween; only a tween still at its end stops.
            if ((m_factor == 1f && m_direction > 0f) || (m_factor == 0f && m_direction < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            Sample(m_factor, false);
        }
    }

    private void Sample(float factor, bool isFinished)
    {
        // Passes the clamped factor straight on, so every tween here is linear; NGUI's tweener
        // first shapes the factor by its easing method and animation curve.
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Gets or adds the tweener and restarts it forward, Once, with no receivers.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.m_factor = 0f;
        comp.m_direction = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    // A zero duration applies the end value at once.
    protected void FinishIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        position = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        scale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    // The alpha of the object's widget, or else of its panel.
    public float alpha
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            UIPanel panel = GetComponent<UIPanel>();
            return widget != null ? widget.alpha : (panel != null ? panel.alpha : 0f);
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            UIPanel panel = GetComponent<UIPanel>();
            if (widget != null)
            {
                widget.alpha = value;
            }
            else if (panel != null)
            {
                panel.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}
