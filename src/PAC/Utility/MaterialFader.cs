/*
 * Drives the alpha of the materials on the renderers chosen by Renderers() along a linear fade.
 * Fade records the start, end and duration, and stores the delay as negative elapsed time. Update
 * then advances Step each frame until the fade ends. Setting Alpha or starting a new fade replaces
 * any running one. Subclasses override Renderers to pick their targets.
 */
using UnityEngine;

namespace PAC.Utility
{
    /// <summary>
    /// Base of the faders: moves the alpha of its renderers' materials (material.color.a) from one value to another, frame by frame.
    /// </summary>
    public abstract class MaterialFader : MonoBehaviour
    {
        private float m_alpha = 1f;
        private float m_from;
        private float m_to;
        private float m_duration;
        private float m_elapsed;
        private bool m_fading;

        // Setting it cancels a fade in progress.
        public float Alpha
        {
            get { return m_alpha; }
            set
            {
                m_fading = false;
                SetAlpha(value);
            }
        }

        public void FadeIn(float duration)
        {
            Fade(m_alpha, 1f, duration);
        }

        public void FadeTo(float alpha, float duration)
        {
            Fade(m_alpha, alpha, duration);
        }

        public void FadeOut(float duration, float delay = 0)
        {
            Fade(m_alpha, 0f, duration, delay);
        }

        // After the delay the alpha goes from 'from' to 'to' over duration seconds.
        public void Fade(float from, float to, float duration, float delay = 0)
        {
            m_from = from;
            m_to = to;
            m_duration = duration;
            // The negative elapsed time is the delay: with a delay of 0.5, Step changes nothing
            // until 0.5 s of frame time has passed.
            m_elapsed = -delay;
            m_fading = true;
            if (delay <= 0f)
            {
                // With no delay, the starting value is applied in this call rather than on the
                // next frame.
                Step(0f);
            }
        }

        protected virtual Renderer[] Renderers()
        {
            return GetComponents<Renderer>();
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
            if (m_elapsed >= 0f)
            {
                // Example: fading from 1 to 0 over 2 s, elapsed 0.5 gives alpha 0.75, and once
                // elapsed reaches 2 the alpha is exactly 0. A zero duration goes straight to 'to'
                // without dividing.
                m_fading = m_elapsed < m_duration;
                SetAlpha(m_fading ? Mathf.Lerp(m_from, m_to, m_elapsed / m_duration) : m_to);
            }
        }

        private void SetAlpha(float alpha)
        {
            m_alpha = alpha;
            foreach (Renderer target in Renderers())
            {
                // Renderer.materials returns this renderer's own material instances, so other
                // objects sharing the material are not changed.
                foreach (Material material in target.materials)
                {
                    Color color = material.color;
                    color.a = alpha;
                    material.color = color;
                }
            }
        }
    }
}
