using PAC.Main;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PAC.Animation
{
    /// <summary>
    /// Base of the animation scripts: named cues (coroutines) played by name, else the legacy clip of that name.
    /// Registered with the AnimationManager under its object's name from Start until it is destroyed.
    /// </summary>
    public abstract class PacAnimation : PacBase, IAnimation
    {
        private readonly Dictionary<string, Func<IEnumerator>> m_functions = new Dictionary<string, Func<IEnumerator>>();

        protected override void DoStart()
        {
            base.DoStart();
            AnimationManager.Instance.Register(name, this);
        }

        protected override void DoDestroy()
        {
            base.DoDestroy();
            AnimationManager.Instance.Unregister(name, this);
        }

        protected void AddFunction(string functionName, Func<IEnumerator> function)
        {
            m_functions[functionName] = function;
        }

        public void Play(string clipName)
        {
            Func<IEnumerator> function;
            if (m_functions.TryGetValue(clipName, out function))
            {
                StartCoroutine(function());
            }
            else if (animation != null)
            {
                animation.Play(clipName);
            }
        }

        public abstract void Stop();
    }
}
