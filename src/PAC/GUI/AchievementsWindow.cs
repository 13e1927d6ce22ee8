using PAC.GUI.Windows.Menus;
using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.GUI
{
    public class AchievementsWindow : PAC.GUI.GuiWindow
    {
        public GameObject AchievementPrefab;
        protected virtual void AddAchievement(AchievementData data, bool active) { }
        protected virtual void RemoveSlot(AchievementSlot slot) { }
    }
}
