/*
 * Checks that the achievements window fills its grid with one slot per checklist entry, in
 * checklist order, showing each entry's title and image, colours only unlocked entries white, and
 * removes every slot again when hidden.
 */
using System.Linq;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.GUI.Windows.Menus;
using PAC.Main;
using UnityEngine;
using Xunit;

public class AchievementsTests : GameTest
{
    [Fact]
    public void ShowListsTheChecklistWithUnlockedOnesActive()
    {
        // The stats and checklist data are set up as GameSetup does.
        StatManager.Instance.LoadStats();
        StatManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<ChecklistContainer>("ChecklistCollection"),
            GameDataLoader.LoadDataFromResources<GameStatContainer>("GameStats"), GameDataLoader.LoadDataFromResources<TipContainer>("Tips"));
        AchievementData[] checklist = StatManager.Instance.Achievements.ToArray();
        // Unlocking only the first entry makes the colour check expect exactly one white slot,
        // with gray for every other one.
        StatManager.Instance.Unlock(checklist[0].ID);

        GameObject root = new GameObject("Achievements");
        SGAchievementsWindow w = root.AddComponent<SGAchievementsWindow>();
        w.grid = Child<UIGrid>(root, "Grid");
        w.grid.cellWidth = 100f;
        GameObject prefab = new GameObject("SlotPrefab");
        AchievementSlot slot = prefab.AddComponent<AchievementSlot>();
        slot.Title = Child<UILabel>(prefab, "Title");
        slot.Description = Child<UILabel>(prefab, "Description");
        slot.Icon = Child<UISprite>(prefab, "Icon");
        w.AchievementPrefab = prefab;
        StandIn.Step(0.1f);

        w.Show();
        // Show is called twice, yet the asserts below compare the whole slot list with the
        // checklist, so a repeated Show must not leave a second set of slots.
        w.Show();
        StandIn.Step(0.1f);
        AchievementSlot[] slots = w.grid.GetComponentsInChildren<AchievementSlot>();
        Assert.Equal(checklist.Select(a => a.Title), slots.Select(s => s.Title.text));
        Assert.Equal(checklist.Select(a => a.ImageID), slots.Select(s => s.Icon.spriteName));
        Assert.Equal(checklist.Select(a => a == checklist[0] ? Color.white : Color.gray), slots.Select(s => s.Icon.color));
        // With cellWidth set to 100, the second slot sits one cell width along x.
        Assert.Equal(100f, slots[1].transform.localPosition.x);

        w.Hide();
        StandIn.Step(0.1f);
        Assert.Empty(w.grid.GetComponentsInChildren<AchievementSlot>());
    }
}
