using UnityEngine;

namespace PAC.Utility
{
    /// <summary>
    /// Fades the materials of the skinned meshes on its object and below it (a model's mesh often sits on a child).
    /// </summary>
    public class SkinnedMeshFader : MaterialFader
    {
        protected override Renderer[] Renderers()
        {
            return GetComponentsInChildren<SkinnedMeshRenderer>();
        }
    }
}
