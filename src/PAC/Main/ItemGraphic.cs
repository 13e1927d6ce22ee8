/*
 * Draws one state's picture of an item and fades it in or out. The owning PacItem calls Enable
 * with whether this graphic's StateID matches the current state. SetAlpha records a target and a
 * speed, and Update steps the alpha toward the target each frame through Apply, which hides the
 * graphic at zero. A click selects the parent item through ItemManager, and a double click posts
 * the current state's first command.
 */
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Input;
using UnityEngine;

namespace PAC.Main
{
    /// <summary>
    /// The picture of an item in one state (StateID): shown and clickable while the item is in that state,
    /// faded over time; NGUI's click selects the item, a double click runs its state's first command.
    /// </summary>
    public class ItemGraphic : MonoBehaviour
    {
        public string StateID = string.Empty;
        private PacItem m_parent;
        private bool m_visible = true;
        private float m_alpha = 1f;
        private float m_target = 1f;
        private float m_speed;

        public virtual bool isClickable
        {
            // Clickability is the collider's enabled flag; without a collider the graphic is never
            // clickable, and setting the flag does nothing.
            get { return collider != null && collider.enabled; }
            set
            {
                if (collider != null)
                {
                    collider.enabled = value;
                }
            }
        }

        public bool isVisible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                if (renderer != null)
                {
                    renderer.enabled = value;
                }
                UIWidget widget = GetComponent<UIWidget>();
                if (widget != null)
                {
                    widget.enabled = value;
                }
            }
        }

        public PacItem Parent
        {
            get
            {
                if (m_parent == null)
                {
                    // Looked up once and then cached; the search only runs again while no parent
                    // has been found.
                    m_parent = NGUITools.FindInParents<PacItem>(gameObject);
                }
                return m_parent;
            }
        }

        public virtual void OnClick()
        {
            if (Parent != null)
            {
                ItemManager.Instance.Select(Parent);
            }
        }

        public virtual void OnDoubleClick()
        {
            // Nothing is posted when there is no parent or current state, or when the state has no
            // commands.
            ObjectState state = Parent != null ? Parent.CurrentState : null;
            if (state != null && state.Commands.Count > 0)
            {
                EventManager.Instance.Post(new RequestExecuteCommandEvent(state.Commands[0], Parent.UniqueID, null));
            }
        }

        public virtual void Enable(bool enable, float duration)
        {
            // Clickability switches at the start of the fade, so a graphic that is fading out
            // stops taking clicks at once.
            SetAlpha(enable ? 1f : 0f, duration, enable);
        }

        public virtual void SetAlpha(float alpha, float fadeDuration, bool? makeClickable = null)
        {
            if (makeClickable.HasValue)
            {
                isClickable = makeClickable.Value;
            }
            m_target = alpha;
            // Speed is alpha per second: a 0.5 second fade gives 2, so going from 1 to 0 takes 0.5
            // seconds of Update steps. A zero or negative duration applies the alpha at once.
            m_speed = fadeDuration > 0f ? 1f / fadeDuration : 0f;
            if (m_speed == 0f)
            {
                Apply(alpha);
            }
        }

        private void Update()
        {
            if (m_alpha != m_target)
            {
                Apply(Mathf.MoveTowards(m_alpha, m_target, m_speed * Time.deltaTime));
            }
        }

        // Alpha goes to the widget (NGUI) or the renderer's material; a graphic at zero is not drawn.
        private void Apply(float alpha)
        {
            m_alpha = alpha;
            isVisible = alpha > 0f;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = alpha;
            }
            else if (renderer != null)
            {
                Color c = renderer.material.color;
                c.a = alpha;
                renderer.material.color = c;
            }
        }
    }
}
