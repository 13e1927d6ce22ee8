/*
 * Creates achievement slots as children of a UIGrid from AchievementPrefab and destroys them,
 * repositioning the grid after each change.
 */
using UnityEngine;

using PAC.GameData.Serializables;

using PAC.GUI.Windows.Menus;

public class SGAchievementsWindow : PAC.GUI.AchievementsWindow
{
    public UIGrid grid;

    protected override void AddAchievement(AchievementData data, bool active)
    {
        GameObject achGameObject = NGUITools.AddChild(grid.gameObject, AchievementPrefab);
        AchievementSlot achSlot = achGameObject.GetComponent<AchievementSlot>();
        achSlot.Setup(data.ID, data.Title, data.Description, data.ImageID, active);

        this.grid.Reposition();
    }

    protected override void RemoveSlot(AchievementSlot slot)
    {
        if (slot == null)
            return;

        Destroy(slot.gameObject);
        this.grid.Reposition();
    }
}
