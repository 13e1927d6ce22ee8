/*
 * Keeps one lazily created registry from object names to animations. Registered entries win;
 * otherwise each lookup searches the scene by name and wraps the object's legacy Animation
 * component, so callers play and stop both kinds through IAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PAC.Animation
{
    /// <summary>
    /// Finds animations by object name: the registered ones (PacAnimation), else the legacy Animation of the object of that name.
    /// </summary>
    public class AnimationManager
    {
        private static AnimationManager s_instance;
        private readonly Dictionary<string, IAnimation> m_animations = new Dictionary<string, IAnimation>();

        public static AnimationManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AnimationManager();
                }
                return s_instance;
            }
        }

        public void Register(string animationID, IAnimation animation)
        {
            // A later registration under the same ID replaces the earlier one.
            m_animations[animationID] = animation;
        }

        public void Unregister(string animationID, IAnimation animation)
        {
            IAnimation registered;
            // The entry is removed only while this same instance still holds the ID, so an object
            // that was replaced under its name cannot unregister its successor.
            if (m_animations.TryGetValue(animationID, out registered) && registered == animation)
            {
                m_animations.Remove(animationID);
            }
        }

        // Null when there is neither.
        public IAnimation GetAnimation(string animationID)
        {
            IAnimation registered;
            if (m_animations.TryGetValue(animationID, out registered))
            {
                return registered;
            }
            // The search runs on every call without a registered entry, and each call creates a
            // new wrapper, so two calls for the same object return distinct instances.
            GameObject found = GameObject.Find(animationID);
            UnityEngine.Animation clips = found != null ? found.animation : null;
            return clips != null ? new LegacyAnimation(clips) : null;
        }

        /// <summary>
        /// Play and Stop are passed straight to the wrapped Animation component.
        /// </summary>
        private class LegacyAnimation : IAnimation
        {
            private readonly UnityEngine.Animation m_animation;

            public LegacyAnimation(UnityEngine.Animation animation)
            {
                m_animation = animation;
            }

            public void Play(string clipName)
            {
                m_animation.Play(clipName);
            }

            public void Stop()
            {
                m_animation.Stop();
            }
        }
    }
}
