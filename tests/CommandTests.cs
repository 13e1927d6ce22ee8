/*
 * Tests the command toolbar, the command notice, the command pop-up, glow-all highlighting and
 * item selection against items and widgets built in code. The constructor loads settings, starts
 * key config and the game controller, and turns every SettingCommand, LockingCommand and
 * UnlockingCommand post into text such as "set Use True" in m_posts, so tests can assert on which
 * GUI messages were sent and in what order. Helpers build toolbar buttons, state graphics with
 * highlights, fading labels and a whole pop-up. Time moves by StandIn.Step and StandIn.Run, and
 * input by Press, Click and StandIn.MousePosition.
 */
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.GUI.Windows.Events;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Sound;
using PAC.Utility;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 8-11 (toolbar, command notice, command pop-up, glow all) and the item parts they act on.
/// </summary>
public class CommandTests : GameTest
{
    /// <summary>
    /// Filled in arrival order by the handlers below; tests either clear it or compare it whole.
    /// </summary>
    private readonly List<string> m_posts = new List<string>();

    // No strings data: texts fall back to their defaults (a command's own name).
    public CommandTests()
    {
        SettingsManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SettingsContainer>("Settings"));
        KeyConfig.Instance.Initialize();
        GameController.Instance.EnsureRunning();
        GuiManager.Instance.AddHandler<CommandType, bool>(GuiMessages.SettingCommand, (c, on) => m_posts.Add("set " + c + " " + on));
        GuiManager.Instance.AddHandler<CommandType>(GuiMessages.LockingCommand, c => m_posts.Add("lock " + c));
        GuiManager.Instance.AddHandler<CommandType>(GuiMessages.UnlockingCommand, c => m_posts.Add("unlock " + c));
    }

    /// <summary>
    /// Each button's click sound is "verb/" plus its hot key, so every button has its own click
    /// clip, while all of them share "verb/hold" for locking.
    /// </summary>
    private static CommandButton Toolbar(CommandType command, string hotKey)
    {
        GameObject go = new GameObject(hotKey);
        UICheckbox box = go.AddComponent<UICheckbox>();
        UIButton ui = go.AddComponent<UIButton>();
        CommandButton button = go.AddComponent<CommandButton>();
        button.Command = command;
        button.HotKeyCommand = hotKey;
        button.CheckBox = box;
        button.Button = ui;
        button.ClickSound = "verb/" + hotKey;
        button.HoldSound = "verb/hold";
        button.Checkmark = Child<UISprite>(go, "Check");
        // "check" is the unlocked look; a locked command must show "check_locked".
        button.Checkmark.spriteName = "check";
        return button;
    }

    // A graphic of the item's state, with a collider and a highlight.
    private static GameObject Graphic<T>(PacItem item, string state) where T : ItemGraphic
    {
        // The glow object is a separate root, not a child, and Glows reads only its own
        // activeSelf.
        GameObject go = Child<UISprite>(item.gameObject, state).gameObject, glow = new GameObject("glow");
        go.AddComponent<BoxCollider>();
        go.AddComponent<T>().StateID = state;
        go.AddComponent<GraphicHighlight>().Highlight = glow;
        // Highlights start off, so any glow seen later was turned on by the code under test.
        glow.SetActive(false);
        return go;
    }

    private static bool Glows(GameObject graphic) => graphic.GetComponent<GraphicHighlight>().Highlight.activeSelf;

    /// <summary>
    /// The FadingWidget goes on before the PacLabel; the pop-up test reads its Alpha on the
    /// item-name label.
    /// </summary>
    private static PacLabel Label(GameObject parent, string name)
    {
        GameObject go = Child<UILabel>(parent, name).gameObject;
        go.AddComponent<FadingWidget>();
        return go.AddComponent<PacLabel>();
    }

    [Fact]
    public void ToolbarChecksOneCommandAtATimeAndADoublePressLocksIt()
    {
        LoadData();
        CommandButton use = Toolbar(CommandType.Use, "use"), eat = Toolbar(CommandType.Eat, "eat");
        StandIn.Run(0.5f);
        Click(use);
        StandIn.Run(0.1f);
        Assert.True(use.CheckBox.isChecked);
        Assert.Contains("set Use True", m_posts);
        // Exactly one one-shot on the click clip: one click, one sound.
        Assert.Single(SoundManager.Instance.GetLoadedClip("verb/use").Source.oneShots);

        // Eat's hot key moves the check to Eat, unchecks Use and posts "unlock Use".
        Press("eat");
        Assert.True(eat.CheckBox.isChecked);
        Assert.False(use.CheckBox.isChecked);
        Assert.Contains("unlock Use", m_posts);

        // Two Use presses 0.2 apart count as a double press: Use is checked and locked, Eat
        // unchecked, the checkmark becomes "check_locked", "lock Use" is posted and the hold sound
        // plays once.
        Press("use");
        Press("use", 0.2f);
        Assert.True(use.CheckBox.isChecked);
        Assert.False(eat.CheckBox.isChecked);
        Assert.Equal("check_locked", use.Checkmark.spriteName);
        Assert.Contains("lock Use", m_posts);
        Assert.Single(SoundManager.Instance.GetLoadedClip("verb/hold").Source.oneShots);

        // Clearing first means the next asserts see only what SceneChangeCompleteEvent causes: Use
        // unchecked and unlocked.
        m_posts.Clear();
        EventManager.Instance.Post(new SceneChangeCompleteEvent());
        StandIn.Run(0.1f);
        Assert.False(use.CheckBox.isChecked);
        Assert.Contains("unlock Use", m_posts);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void HotkeyPressesFartherApartThanADoublePressToggleWithoutLocking()
    {
        CommandButton use = Toolbar(CommandType.Use, "use");
        StandIn.Run(0.5f);
        Press("use", 0.4f);
        Assert.True(use.CheckBox.isChecked);
        Press("use");
        Assert.False(use.CheckBox.isChecked);
        // Comparing the whole list shows these presses post no lock or unlock at all.
        Assert.Equal(new[] { "set Use True", "set Use False" }, m_posts);
    }

    [Fact]
    public void NoticeShowsTheCommandKeepsALockAndIsSilentOnceItsSettingIsSavedOff()
    {
        // The notice is wired while inactive; DisableOnSetting names the setting that silences it
        // at the end.
        GameObject go = new GameObject("Notice");
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        go.AddComponent<DisableOnSetting>().SettingName = "Options.ShowCommandNotifier";
        CommandNotifierSprite icon = go.AddComponent<CommandNotifierSprite>();
        icon.Command = CommandType.Use;
        icon.NormalSpriteName = "use";
        icon.DoubleSpriteName = "use2";
        CommandNotifier notice = go.AddComponent<CommandNotifier>();
        notice.sprite = Child<UISprite>(go, "Icon");
        notice.ToolTip = Child<UILabel>(go, "Tip");
        notice.ToolTip.gameObject.AddComponent<FadingWidget>();
        go.SetActive(true);

        // A SettingCommand post alone, without a toolbar, shows the notice at alpha 1 with the
        // normal sprite and the command's name in capitals.
        GuiManager.Instance.Post<CommandType, bool>(GuiMessages.SettingCommand, CommandType.Use, true);
        StandIn.Run(0.3f);
        Assert.Equal(1f, notice.Alpha);
        Assert.Equal("use", notice.sprite.spriteName);
        Assert.Equal("USE", notice.ToolTip.text);

        // Locking and then clearing the selection keeps the notice up with the double sprite and
        // "USE LOCKED"; only the unlock fades it to 0.
        GuiManager.Instance.Post<CommandType>(GuiMessages.LockingCommand, CommandType.Use);
        GuiManager.Instance.Post<bool>(GuiMessages.ClearCommandSelection, true);
        StandIn.Run(0.3f);
        Assert.Equal(1f, notice.Alpha);
        Assert.Equal("use2", notice.sprite.spriteName);
        Assert.Equal("USE LOCKED", notice.ToolTip.text);
        GuiManager.Instance.Post<CommandType>(GuiMessages.UnlockingCommand, CommandType.Use);
        StandIn.Run(0.3f);
        Assert.Equal(0f, notice.Alpha);

        // Once the setting is saved as false and a step has passed, the same SettingCommand post
        // leaves the notice at alpha 0.
        SettingsManager.Instance.GetSetting<BooleanSetting>("Options.ShowCommandNotifier").Value = false;
        SettingsManager.Instance.Save();
        StandIn.Step(0.1f);
        GuiManager.Instance.Post<CommandType, bool>(GuiMessages.SettingCommand, CommandType.Use, true);
        StandIn.Run(0.3f);
        Assert.Equal(0f, notice.Alpha);

        // Without a setting name the switch only removes itself.
        DisableOnSetting unnamed = new GameObject("Plain").AddComponent<DisableOnSetting>();
        StandIn.Step(0.1f);
        // True once the component is destroyed, by Unity's overloaded equality.
        Assert.True(unnamed == null);
        Assert.Empty(StandIn.Errors);
    }

    // A pop-up with Use and Eat buttons (the UI one for "book"), transparent as its scene holds it,
    // seen by an orthographic UI camera (size 5) on a 1280x720 screen.
    private static T Popup<T>(out BookommandButton use, out BookommandButton eat) where T : BaseBooKommands
    {
        // Only the first Popup in a test makes the camera; a second call finds it through the
        // MainCamera tag that Camera.main looks for.
        if (Camera.main == null)
        {
            Camera cam = new GameObject("UI").AddComponent<Camera>();
            cam.tag = "MainCamera";
            cam.gameObject.AddComponent<UICamera>();
        }
        GameObject go = new GameObject("Popup");
        go.SetActive(false);
        // The panel starts at alpha 0, so the pop-up is hidden until a fade brings it in.
        go.AddComponent<UIPanel>().alpha = 0f;
        go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1f);
        go.AddComponent<DisableOnSetting>().SettingName = "Options.ShowCommandPopup";
        BookommandButton[] buttons = new BookommandButton[2];
        for (int i = 0; i < 2; i++)
        {
            UISprite sprite = Child<UISprite>(go, "Button" + i);
            // For i = 0 and 1 this puts the buttons at x = -0.1 and x = 0.1, either side of the
            // centre.
            sprite.transform.localPosition = new Vector3(i * 0.2f - 0.1f, 0f, 0f);
            buttons[i] = sprite.gameObject.AddComponent<BookommandButton>();
            buttons[i].Button = sprite.gameObject.AddComponent<UIImageButton>();
            buttons[i].Button.disabledSprite = "off";
            buttons[i].Command = i == 0 ? CommandType.Use : CommandType.Eat;
            // The label text is the enum name, "Use" or "Eat", which the description label later
            // shows on hover.
            Child<UILabel>(sprite.gameObject, "Text").text = buttons[i].Command.ToString();
        }
        T popup = go.AddComponent<T>();
        popup.m_commandDescriptionLabel = Label(go, "Command");
        popup.m_itemNameLabel = Label(go, "Name");
        popup.m_itemNameLabel.transform.localPosition = new Vector3(0f, 0.2f, 0f);
        // Only the UI variant is tied to an element; the UI test shows it ignoring posts for any
        // other name.
        if (popup is UIBooKommands ui)
        {
            ui.UiElementName = "book";
        }
        go.SetActive(true);
        use = buttons[0];
        eat = buttons[1];
        return popup;
    }

    [Fact]
    public void PopupOffersTheStatesCommandsAtThePointerAndItsClickRunsTheCommand()
    {
        // The scene body is empty; the door's Use action loads "room2" by name, which the test
        // reads back from loadedLevelName.
        StandIn.RegisterScene("room2", () => { });
        SaveSystem.Instance.NewGame("Hard", false);
        // This pop-up is built after a Hard new game and keeps Eat active for the door, although
        // the door has no Eat action, while the Casual one below disables it.
        Popup<BooKommands>(out _, out BookommandButton hardEat);
        SaveSystem.Instance.NewGame("Casual", false);
        BooKommands popup = Popup<BooKommands>(out BookommandButton use, out BookommandButton eat);
        PacSceneItem door = Item<PacSceneItem>("door", "closed", "open");
        door.States[0].Actions.Add(new CommandAction { Command = CommandType.Use, NewState = "open", Scene = "room2" });
        StandIn.Step(0.1f);
        // "ghost" names no item, so the pop-up stays at alpha 0.
        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "ghost");
        StandIn.Run(0.5f);
        Assert.Equal(0f, popup.GetComponent<UIPanel>().alpha);

        StandIn.MousePosition = new Vector3(1280f, 0f, 0f);
        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "door");
        Assert.Equal(PacButton.ButtonMode.Active, use.Mode);
        Assert.Equal(PacButton.ButtonMode.Disabled, eat.Mode);
        Assert.Equal(PacButton.ButtonMode.Active, hardEat.Mode);
        // Placed at the bottom right pointer, then pushed back so its widgets stay on screen.
        Bounds shown = NGUIMath.CalculateAbsoluteWidgetBounds(popup.transform);
        // On a 1280x720 screen with orthographic size 5 the view spans 5 × 1280 / 720 ≈ 8.889 each
        // side of centre and 5 up and down, so after being pushed back the widgets end at the
        // right edge and the bottom edge.
        Assert.InRange(shown.max.x, 8.88f, 8.8889f);
        Assert.InRange(shown.min.y, -5.0001f, -4.99f);

        // With the pointer on the pop-up and Use hovered it reaches alpha 1 by 0.9 while the name
        // label is still clear; by 1.4 the description reads "Use", the name "THE DOOR" and the
        // name label is opaque.
        StandIn.MousePosition = Camera.main.WorldToScreenPoint(popup.transform.position);
        use.SendMessage("OnHover", true);
        StandIn.Run(0.9f);
        Assert.Equal(1f, popup.GetComponent<UIPanel>().alpha);
        Assert.Equal(0f, popup.m_itemNameLabel.GetComponent<FadingWidget>().Alpha);
        StandIn.Run(0.5f);
        Assert.Equal("Use", popup.m_commandDescriptionLabel.Text);
        Assert.Equal("THE DOOR", popup.m_itemNameLabel.Text);
        Assert.Equal(1f, popup.m_itemNameLabel.GetComponent<FadingWidget>().Alpha);

        int queueEnds = 0;
        EventManager.Instance.Subscribe<ActionQueueCompletedEvent>(e => queueEnds++);
        // The click changes and saves the door's state at once and posts only "set Use True";
        // within a second room2 is loaded, no actions are left running and the action queue
        // reports completion exactly once.
        Click(use);
        Assert.Equal("open", door.CurrentState.ID);
        Assert.Equal("open", SaveSystem.Instance.GetSavedItemData("door").StateID);
        Assert.Equal(new[] { "set Use True" }, m_posts);
        StandIn.Run(1f);
        Assert.Equal("room2", Application.loadedLevelName);
        Assert.False(GameController.Instance.CommandHandler.ActionsInProgress);
        Assert.Equal(1, queueEnds);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void UIPopupOffersEveryCommandForItsOwnElementOnly()
    {
        // The book is the only interface item, matching the pop-up's "book" element; the door is a
        // scene item.
        Item<PacInterfaceItem>("book", "shut");
        Item<PacSceneItem>("door", "closed");
        UIBooKommands popup = Popup<UIBooKommands>(out _, out BookommandButton eat);
        StandIn.Step(0.1f);
        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "door");
        StandIn.Run(0.5f);
        Assert.Equal(0f, popup.GetComponent<UIPanel>().alpha);

        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "book");
        // Eat is active for the book although its one state has no actions.
        Assert.Equal(PacButton.ButtonMode.Active, eat.Mode);
        Assert.Equal("THE BOOK", popup.m_itemNameLabel.Text);
        StandIn.MousePosition = Camera.main.WorldToScreenPoint(popup.transform.position);
        StandIn.Run(0.5f);
        Assert.Equal(1f, popup.GetComponent<UIPanel>().alpha);
        // Another target hides it.
        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "door");
        StandIn.Run(0.5f);
        Assert.Equal(0f, popup.GetComponent<UIPanel>().alpha);
        GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, "book");
        StandIn.Run(0.5f);
        Click(eat);
        Assert.Equal(new[] { "set Eat True" }, m_posts);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void GlowKeyTogglesClickableHighlightsButTheSelectedItems_SelectionSceneChangeDialogAndUnloadTurnThemOff()
    {
        new GameObject("Glow").AddComponent<GlowAllObjectsHandler>();
        PacSceneItem chest = Item<PacSceneItem>("chest", "closed", "open");
        GameObject closed = Graphic<ItemGraphic>(chest, "closed"), open = Graphic<ItemGraphic>(chest, "open");
        PacInterfaceItem book = Item<PacInterfaceItem>("book", "shut");
        book.gameObject.AddComponent<UiSelectionHandler>();
        GameObject cover = Graphic<UIGraphic>(book, "shut");
        StandIn.Step(0.1f);
        // Clicking the cover selects the book, which is why its graphic never glows below.
        Click(cover);
        EventManager.Instance.Post(new EventNewGameStarted());
        StandIn.Step(0.1f);

        // The first press lights only the chest's current-state graphic; the open graphic belongs
        // to a state the chest is not in, and the book is selected; a second press turns it off.
        Press("glowAll");
        Assert.True(Glows(closed));
        Assert.False(Glows(open));
        Assert.False(Glows(cover));
        Press("glowAll");
        Assert.False(Glows(closed));

        // Posting EventGlowAllPressed lights the same graphic as the key, and clicking that
        // graphic selects the chest and switches its glow off.
        EventManager.Instance.Post(new EventGlowAllPressed());
        StandIn.Step(0.1f);
        Assert.True(Glows(closed));
        Click(closed);
        StandIn.Step(0.1f);
        Assert.Same(chest, ItemManager.Instance.SelectedItem);
        Assert.False(Glows(closed));

        // Each of these events, posted after glow is switched on, must switch it off again.
        foreach (object off in new object[] { new SceneChangeStartedEvent(), new DialogLaunched("options"), new GameUnloading() })
        {
            EventManager.Instance.Post(new EventGlowAllPressed());
            StandIn.Step(0.1f);
            Assert.True(Glows(closed));
            EventManager.Instance.Post(off);
            StandIn.Step(0.1f);
            Assert.False(Glows(closed));
        }
    }

    [Fact]
    public void SelectionHandlersFollowTheSelectedItemUntilSelectionsAreCleared()
    {
        PacInterfaceItem book = Item<PacInterfaceItem>("book", "shut");
        book.gameObject.AddComponent<UiSelectionHandler>();
        PacInventoryItem key = Item<PacInventoryItem>("key", "plain");
        key.gameObject.AddComponent<InventorySelectionHandler>();
        StandIn.Step(0.1f);

        // Selecting the book deselects the key, and ClearAllSelectionsEvent leaves nothing
        // selected.
        ItemManager.Instance.Select(key);
        StandIn.Step(0.1f);
        Assert.True(key.isSelected);
        ItemManager.Instance.Select(book);
        StandIn.Step(0.1f);
        Assert.True(book.isSelected);
        Assert.False(key.isSelected);
        EventManager.Instance.Post(new ClearAllSelectionsEvent());
        StandIn.Step(0.1f);
        Assert.False(book.isSelected);
        Assert.Null(ItemManager.Instance.SelectedItem);
    }

    [Fact]
    public void UIGraphicsOfTheCurrentStateAreClickableOnTheUILayerAndTheOthersFadeOutOfRaycasts()
    {
        PacInterfaceItem lamp = Item<PacInterfaceItem>("lamp", "off", "on");
        GameObject off = Graphic<UIGraphic>(lamp, "off"), on = Graphic<UIGraphic>(lamp, "on");
        // A preset layer on the current state's graphic is kept, while the other state's graphic
        // goes to layer 2, which Unity ignores for raycasts, with its collider off.
        off.layer = 10;
        StandIn.Step(0.1f);
        Assert.Equal(10, off.layer);
        Assert.Equal(2, on.layer);
        Assert.False(on.collider.enabled);

        // After the change the roles swap: the old graphic goes to layer 2 and the new one to
        // layer 8 with its collider on; over the 0.5 duration the old one is about half faded at
        // 0.25 and invisible by 0.55, while the new one is fully opaque.
        lamp.ChangeState("on", 0.5f);
        Assert.Equal(2, off.layer);
        Assert.Equal(8, on.layer);
        Assert.True(on.collider.enabled);
        StandIn.Run(0.25f);
        Assert.InRange(off.GetComponent<UISprite>().alpha, 0.4f, 0.6f);
        StandIn.Run(0.3f);
        Assert.False(off.GetComponent<UIGraphic>().isVisible);
        Assert.Equal(1f, on.GetComponent<UISprite>().alpha);
    }
}
