/*
 * Fades a UI panel's alpha between shown and hidden, switching its children on and off to match.
 * SetActive starts a fade from the current alpha, and Update advances it through Step. When a
 * fade-out ends, Step turns the children off, and every finished fade raises FadeEnded. A GUI
 * message naming this object shows it for a given time, after which a delayed call fades it back
 * out.
 */
using PAC.GUI;
using PAC.Utility;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// Fades its object's panel in or out; while hidden its children are inactive, so nothing in it can be used.
    /// ForceShowUIObjectTimed with the object's name shows it for that many seconds.
    /// </summary>
    public class PanelDisabler : UnityEngine.MonoBehaviour, PAC.Utility.IFader
    {
        private const float TimedFade = 0.5f;
        private float m_alpha = 1f;
        private float m_from;
        private float m_to = 1f;
        private float m_duration;
        private float m_elapsed;
        private bool m_fading;
        private bool m_timed;

        public float Alpha
        {
            get { return m_alpha; }
        }

        public Callback<IFader> FadeEnded { get; set; }

        public void SetActive(bool active, float duration = 0)
        {
            m_timed = false;
            // A pending timed hide is cancelled so that it cannot later undo an explicit show or
            // hide.
            CancelInvoke("HideTimed");
            if (active)
            {
                // Children come on before a fade-in so the fade can be seen; when hiding they stay
                // on until the fade completes.
                SetChildrenActive(true);
            }
            m_from = m_alpha;
            m_to = active ? 1f : 0f;
            m_duration = duration;
            m_elapsed = 0f;
            m_fading = true;
            // Step(0) applies the start at once; with a zero duration t is 1, so the change and
            // FadeEnded both happen inside this call.
            Step(0f);
        }

        private void Awake()
        {
            GuiManager.Instance.AddHandler<string, float>(GuiMessages.ForceShowUIObjectTimed, OnForceShowTimed);
        }

        private void OnDestroy()
        {
            GuiManager.Instance.RemoveHandler<string, float>(GuiMessages.ForceShowUIObjectTimed, OnForceShowTimed);
        }

        private void Update()
        {
            if (m_fading)
            {
                Step(Time.deltaTime);
            }
        }

        private void Step(float deltaTime)
        {
            m_elapsed += deltaTime;
            // Example: fading from 1 to 0 over 0.5 seconds, after 0.2 seconds t is 0.4 and the
            // alpha is 0.6.
            float t = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
            m_alpha = Mathf.Lerp(m_from, m_to, t);
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.alpha = m_alpha;
            }
            if (t >= 1f)
            {
                m_fading = false;
                if (m_to == 0f)
                {
                    SetChildrenActive(false);
                }
                if (FadeEnded != null)
                {
                    FadeEnded(this);
                }
            }
        }

        private void SetChildrenActive(bool active)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(active);
            }
        }

        // A panel already shown for good stays shown; a timed one is hidden again when its time is up.
        private void OnForceShowTimed(string objectName, float seconds)
        {
            if (objectName != name || (m_to == 1f && !m_timed))
            {
                return;
            }
            SetActive(true, TimedFade);
            // Set after SetActive, which clears the flag. A repeated message restarts the timer,
            // because SetActive cancels the pending hide.
            m_timed = true;
            Invoke("HideTimed", seconds);
        }

        private void HideTimed()
        {
            SetActive(false, TimedFade);
        }
    }
}
