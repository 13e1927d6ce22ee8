using UnityEngine;

namespace PAC.Animation
{
    /// <summary>
    /// Fades every renderer of a group of particle effects at once, the group's object and all below it.
    /// </summary>
    public class ClumsyParticleFader : PAC.Utility.MaterialFader
    {
        protected override Renderer[] Renderers()
        {
            return GetComponentsInChildren<Renderer>();
        }
    }
}
