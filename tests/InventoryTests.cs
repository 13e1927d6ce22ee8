/*
 * Checks the inventory window against item data written to a temporary Items.xml, which holds 23
 * kinds in category Items and one spell. Build assembles the window's object tree while it is
 * inactive, sets every field, then activates it. Tests change the inventory through SaveSystem and
 * post GUI messages. They then read the grid's PacInventoryItem children, sorted by object name so
 * the order is fixed.
 */
using System.IO;
using System.Linq;
using PAC.GUI;
using PAC.Main;
using PAC.Save;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    private static SaveSystem Save => SaveSystem.Instance;

    public InventoryTests()
    {
        // Items.xml as game data would hold it: 23 kinds of category Items (k00 has a second state), one spell.
        string kinds = string.Concat(Enumerable.Range(0, 23).Select(i => Kind("k" + i.ToString("D2"), "Items", i == 0 ? "<ItemState><ID>t</ID><Name>Zed</Name></ItemState>" : "")));
        // The resources folder sits inside the test's save folder, so each test reads its own
        // Items.xml.
        StandIn.ResourcesPath = Directory.CreateDirectory(Path.Combine(SaveFolder, "res")).FullName;
        File.WriteAllText(Path.Combine(StandIn.ResourcesPath, "Items.xml"), "<ItemContainer><Items>" + kinds + Kind("spell", "Spells", "") + "</Items></ItemContainer>");
    }

    /// <summary>
    /// Every kind gets a state "s" named "Item " plus its ID. The text in more adds states, which
    /// is used to give k00 a state "t" named "Zed".
    /// </summary>
    private static string Kind(string id, string category, string more) => "<ItemStaticData><ID>" + id + "</ID><Category>" + category
        + "</Category><States><ItemState><ID>s</ID><Name>Item " + id + "</Name></ItemState>" + more + "</States></ItemStaticData>";

    // The window as the game's interface scene holds it.
    private static NguiInventoryWindow Build()
    {
        GameObject root = new GameObject("Inventory");
        // On an inactive object, Unity holds back the window's Awake and OnEnable until
        // SetActive(true). By then every field below is set.
        root.SetActive(false);
        NguiInventoryWindow w = root.AddComponent<NguiInventoryWindow>();
        w.InventoryCategory = "Items";
        w.DragPanel = Child<FadingPanel>(root, "Panel");
        w.Grid = Node(w.DragPanel.gameObject, "Grid");
        // Seven items per line. The paging test expects 21 items, three full lines, on the first
        // page.
        w.Grid.AddComponent<UIGrid>().maxPerLine = 7;
        UIImageButton Button()
        {
            UIImageButton b = Child<UIImageButton>(root, "Button");
            b.target = b.gameObject.AddComponent<UISprite>();
            return b;
        }
        w.LeftButton = Button();
        w.RightButton = Button();
        w.Tab = Node(root, "Tab");
        w.FGTab = Child<UIWidget>(w.Tab, "FG");
        w.BGTab = Child<UIWidget>(root, "BG");
        GameObject prefab = new GameObject("ItemPrefab");
        prefab.AddComponent<PacInventoryItem>().EquippedMark = Node(prefab, "Mark");
        w.InventoryItemPrefab = prefab;
        root.SetActive(true);
        StandIn.Step(0.1f);
        return w;
    }

    private static PacInventoryItem[] Shown(NguiInventoryWindow w) => w.Grid.GetComponentsInChildren<PacInventoryItem>().OrderBy(i => i.name).ToArray();

    private static void Toggle()
    {
        GuiManager.Instance.Post<string>(GuiMessages.ToggleInventory, "Items");
        StandIn.Run(1.1f);
    }

    [Fact]
    public void PagesStacksInNameOrderFollowsTheInventoryAndMarksEquipped()
    {
        NguiInventoryWindow w = Build();
        // Items are added in reverse, 22 down to 0, plus one spell. Since "Item k00" < "Item k01"
        // < …, showing i0 to i20 in order proves the window sorts by name. It also shows the
        // window leaves out the spell, whose category is Spells.
        for (int i = 22; i >= 0; i--)
        {
            Save.AddToInventory("i" + i, "k" + i.ToString("D2"));
        }
        Save.AddToInventory("sp", "spell");
        StandIn.Step(0.1f);
        Toggle();
        Assert.Equal(Enumerable.Range(0, 21).Select(i => "i" + i), Shown(w).Select(i => i.UniqueID));
        Assert.True(w.RightButton.isEnabled);
        Assert.False(w.LeftButton.isEnabled);

        GuiManager.Instance.Post(GuiMessages.PageInventoryForward);
        // At 0.5 s the first page's 21 items are still shown. Only after the full transition does
        // page two show i21 and i22.
        StandIn.Run(0.5f);
        Assert.Equal(21, Shown(w).Length);
        StandIn.Run(1.1f);
        Assert.Equal(new[] { "i21", "i22" }, Shown(w).Select(i => i.UniqueID));
        Assert.True(w.LeftButton.isEnabled);
        Assert.False(w.RightButton.isEnabled);

        Save.RemoveFromInventory("i22");
        StandIn.Step(0.1f);
        Assert.Equal(new[] { "i21" }, Shown(w).Select(i => i.UniqueID));

        Assert.Null(w.FGTab.GetComponent<TweenAlpha>());
        // Adding an item makes the foreground tab pulse with a ping-pong alpha tween.
        Save.AddToInventory("i22", "k22");
        StandIn.Step(0.1f);
        Assert.Equal(UITweener.Style.PingPong, w.FGTab.GetComponent<TweenAlpha>().style);

        Save.Equip("i21");
        StandIn.Step(0.1f);
        Assert.True(Shown(w)[0].EquippedMark.activeSelf);

        // i0 leaves its stack on page 1 for a new last one, on the page shown.
        Save.ChangeItemState("i0", "t");
        StandIn.Step(0.1f);
        // i0 moves to state "t", named "Zed". "Zed" sorts after every "Item …" name, so i0 becomes
        // the new last entry after i22 on the page shown.
        Assert.Equal(new[] { "i22", "i0" }, Shown(w).Select(i => i.UniqueID));
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void ItemsOfOneKindAndStateStackAndAStateChangeMovesTheItem()
    {
        Save.AddToInventory("a", "k00");
        Save.AddToInventory("b", "k00");
        Save.AddToInventory("c", "k05");
        NguiInventoryWindow w = Build();
        // a and b share kind k00 and state s, so they stack as quantity 2. c stays alone as 1.
        Assert.Equal(new[] { 2, 1 }, Shown(w).Select(i => i.Quantity));

        Save.ChangeItemState("a", "t");
        StandIn.Step(0.1f);
        PacInventoryItem[] shown = Shown(w);
        // Once a is in state "t" it no longer stacks with b. It sorts last by its name "Zed".
        Assert.Equal(new[] { "b", "c", "a" }, shown.Select(i => i.UniqueID));
        Assert.Equal("Zed", shown[2].CurrentState.Name);
    }

    [Fact]
    public void ToggleFollowsTheCategoryAndForceCloseHides()
    {
        NguiInventoryWindow w = Build();
        // A toggle for another category leaves the Items window closed.
        GuiManager.Instance.Post<string>(GuiMessages.ToggleInventory, "Spells");
        Assert.False(w.Tab.activeSelf);
        Toggle();
        Assert.True(w.Tab.activeSelf);
        GuiManager.Instance.Post(GuiMessages.ForceCloseInventory);
        StandIn.Run(1.1f);
        Assert.False(w.Tab.activeSelf);
    }
}
