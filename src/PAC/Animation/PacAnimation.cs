using PAC.Main;
using System;
using System.Collections;

namespace PAC.Animation
{
    public abstract class PacAnimation : PAC.Main.PacBase
    {
        protected void AddFunction(string functionName, Func<IEnumerator> function) { }
        public abstract void Stop();
    }
}
