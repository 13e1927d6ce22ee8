using UnityEngine;

namespace PAC.PostProcess
{
    public class RGBSplit
    {
        public RGBSplit(Camera camera, float amount, float angle) { }
        public void Activate() { }
        public void Deactivate() { }
    }
}
