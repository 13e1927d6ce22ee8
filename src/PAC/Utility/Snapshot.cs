using UnityEngine;

namespace PAC.Utility
{
    public class Snapshot
    {
        public Snapshot(Camera camera) { }
        public void Take(int width, int height, TextureFormat format) { }
        public void Scale(float factor) { }
        public void Save(string saveID) { }
        public void Cleanup() { }
    }
}
