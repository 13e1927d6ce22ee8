/*
 * Builds one slot per StatManager achievement each time the window opens, flagging the unlocked
 * ones, and removes every slot on hide. AddAchievement and RemoveSlot do nothing here, so a
 * subclass decides how slots are created and removed.
 */
using PAC.GUI.Windows.Menus;
using PAC.GameData.Serializables;
using PAC.Main;
using UnityEngine;

namespace PAC.GUI
{
    /// <summary>
    /// Lists the checklist's achievements when shown (once until hidden), unlocked ones active; hiding removes the slots.
    /// </summary>
    public class AchievementsWindow : PAC.GUI.GuiWindow
    {
        public GameObject AchievementPrefab;

        public override void Show()
        {
            // A second Show while Open returns before adding, so the slots are not duplicated.
            if (m_state == WindowState.Open)
            {
                return;
            }
            base.Show();
            foreach (AchievementData data in StatManager.Instance.Achievements)
            {
                AddAchievement(data, StatManager.Instance.IsUnlocked(data.ID));
            }
        }

        public override void Hide()
        {
            base.Hide();
            // Passing true also finds inactive slots, so they are removed as well.
            foreach (AchievementSlot slot in GetComponentsInChildren<AchievementSlot>(true))
            {
                RemoveSlot(slot);
            }
        }

        protected virtual void AddAchievement(AchievementData data, bool active) { }
        protected virtual void RemoveSlot(AchievementSlot slot) { }
    }
}
