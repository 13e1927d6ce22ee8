using UnityEngine;

namespace PAC.GUI.Windows.Menus
{
    public class AchievementSlot : UnityEngine.MonoBehaviour
    {
        public void Setup(string id, string title, string description, string imageID, bool active) { }
    }
}
