using System.Linq;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.GUI.Windows.Menus;
using PAC.Main;
using UnityEngine;
using Xunit;

public class AchievementsTests : GameTest
{
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void ShowListsTheChecklistWithUnlockedOnesActive()
    {
        // The stats and checklist data are set up as GameSetup does.
        StatManager.Instance.LoadStats();
        StatManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<ChecklistContainer>("ChecklistCollection"),
            GameDataLoader.LoadDataFromResources<GameStatContainer>("GameStats"), GameDataLoader.LoadDataFromResources<TipContainer>("Tips"));
        AchievementData[] checklist = StatManager.Instance.Achievements.ToArray();
        StatManager.Instance.Unlock(checklist[0].ID);

        GameObject root = new GameObject("Achievements");
        SGAchievementsWindow w = root.AddComponent<SGAchievementsWindow>();
        w.grid = Child(root, "Grid").AddComponent<UIGrid>();
        GameObject prefab = new GameObject("SlotPrefab");
        AchievementSlot slot = prefab.AddComponent<AchievementSlot>();
        slot.Title = Child(prefab, "Title").AddComponent<UILabel>();
        slot.Description = Child(prefab, "Description").AddComponent<UILabel>();
        slot.Icon = Child(prefab, "Icon").AddComponent<UISprite>();
        w.AchievementPrefab = prefab;
        StandIn.Step(0.1f);

        w.Show();
        w.Show();
        StandIn.Step(0.1f);
        AchievementSlot[] slots = w.grid.GetComponentsInChildren<AchievementSlot>();
        Assert.Equal(checklist.Select(a => a.Title), slots.Select(s => s.Title.text));
        Assert.Equal(checklist.Select(a => a.ImageID), slots.Select(s => s.Icon.spriteName));
        Assert.Equal(checklist.Select(a => a == checklist[0] ? Color.white : Color.gray), slots.Select(s => s.Icon.color));
        Assert.Equal(w.grid.cellWidth, slots[1].transform.localPosition.x);

        w.Hide();
        StandIn.Step(0.1f);
        Assert.Empty(w.grid.GetComponentsInChildren<AchievementSlot>());
    }
}
