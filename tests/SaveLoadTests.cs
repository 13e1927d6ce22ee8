/*
 * Tests quick save, quick load and the load window. StartGame runs start-up, collects every
 * ShowItemText text in m_texts, adds a persistent object carrying QuickSave and QuickLoad,
 * registers two scenes and starts a game. A game starts either through INewGameCreator with "Hard"
 * or by pressing OK on the new-game dialog from NewGameTests. The tests press the keys bound in
 * the settings, then check save files, the PNG screenshot, the shown texts and the loaded scene.
 * The load-window test writes four saves directly and builds the window by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.GUI;
using PAC.GUI.Objects;
using PAC.GUI.Windows.Events;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using PAC.Scene.Handlers;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Utility;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
    /// <summary>
    /// Texts shown through ShowItemText, in order; tests compare the whole list.
    /// </summary>
    private readonly List<string> m_texts = new List<string>();
    private string m_firstScene;

    // An action that stays in progress until ActionCompletedEvent.
    private class Hold : IAction
    {
        public void Execute(object context)
        {
        }
    }

    // Start-up as GameSetup does it, the persistent quick save/load object, then a game from the new-game path.
    private void StartGame(bool ironMan, bool fromDialog = false)
    {
        LoadData();
        // The boolean argument is ignored; only the text is kept.
        GuiManager.Instance.AddHandler<string, bool>(GuiMessages.ShowItemText, (text, more) => m_texts.Add(text));
        GameObject quick = new GameObject("QuickKeys");
        // Kept across scene loads, because the tests move between the first scene and "Room2" and
        // still press the keys.
        UnityEngine.Object.DontDestroyOnLoad(quick);
        quick.AddComponent<QuickSave>();
        quick.AddComponent<QuickLoad>();
        m_firstScene = SettingsManager.Instance.GetSetting<StringSetting>("Game.FirstScene").Value;
        // The red background is what the screenshot test expects to find in the first pixel.
        StandIn.RegisterScene(m_firstScene, () => new GameObject("SceneCamera").AddComponent<Camera>().backgroundColor = Color.red);
        StandIn.RegisterScene("Room2", () => new GameObject("SceneCamera").AddComponent<Camera>());
        StandIn.Step(0.1f);
        if (fromDialog)
        {
            NewGameDialogController dialog = NewGameTests.BuildDialog();
            dialog.Show();
            StandIn.Run(1f);
            // OK is pressed without choosing, so the default Normal box applies and the game is
            // expected to be "Casual".
            Click(dialog.type.OkButton);
        }
        else
        {
            GameController.Instance.GetObject<INewGameCreator>().CreateGame(new NewGameData("Hard") { IronManMode = ironMan });
        }
        // Half a second lets the new game's scene load finish.
        StandIn.Run(0.5f);
    }

    private static string Message(string id)
    {
        return DefaultStringGenerator.Instance.GetMessage(id, string.Empty);
    }

    /// <summary>
    /// Joins four bytes, most significant first, as PNG stores its integers; bytes 00 00 01 20 give
    /// 288.
    /// </summary>
    private static int BigEndian(byte[] data, int offset)
    {
        return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
    }

    [Fact]
    public void QuickSave_WritesQuicksaveAndScreenshot_AndShowsSavedText()
    {
        StartGame(false);
        SaveSystem.Instance.AddTurns(3);
        StandIn.Run(2f);
        Press("save");

        Assert.True(File.Exists(Path.Combine(SaveFolder, "Saves", "Quicksave.pac")));
        GameSave save = SaveManager.Instance.GetSaveFile("Quicksave");
        Assert.Equal(m_firstScene, save.Location);
        Assert.Equal(m_firstScene, save.Data.CurrentSceneID);
        Assert.Equal("Hard", save.Difficulty);
        Assert.Equal(3, save.Turns);
        // Time in the game so far: 0.5 in StartGame, plus 2 here, plus 0.1 for the key press,
        // about 2.6, which sits inside 2.5 to 3.
        Assert.InRange(save.TotalPlayTime, 2.5f, 3f);
        // The screenshot: 1920x1080 scaled by 0.15, the scene camera's red background.
        byte[] png = File.ReadAllBytes(Path.Combine(SaveManager.Instance.SavePath, "Quicksave.png"));
        // In a PNG, width and height are the first fields of the IHDR chunk, at byte offsets 16
        // and 20; 1920 × 0.15 = 288 and 1080 × 0.15 = 162.
        Assert.Equal(288, BigEndian(png, 16));
        Assert.Equal(162, BigEndian(png, 20));
        byte[] pixels = new byte[4];
        // IHDR's 13 data bytes and CRC end at offset 33, where the next chunk's length sits; its
        // data begins 8 bytes later at 41 and is read as a zlib stream.
        using (ZLibStream z = new ZLibStream(new MemoryStream(png, 41, BigEndian(png, 33)), CompressionMode.Decompress))
        {
            z.ReadExactly(pixels, 0, 4);
        }
        // The first scanline's filter byte 0, then the red, green and blue of the first pixel.
        Assert.Equal(new byte[] { 0, 255, 0, 0 }, pixels);
        Assert.Equal(new[] { Message(DefaultStringGenerator.GAME_SAVED) }, m_texts);
        Assert.Empty(StandIn.Errors);
    }

    // The new game's scene load destroys the dialog before its fade-out ends.
    [Fact]
    public void QuickSave_AfterANewGameFromTheDialog_WritesTheQuicksave()
    {
        StartGame(false, true);
        Press("save");
        Assert.Equal("Casual", SaveManager.Instance.GetSaveFile("Quicksave").Difficulty);
    }

    [Fact]
    public void IronMan_QuickSaveAndQuickLoad_OnlyShowTheRefusals()
    {
        StartGame(true);
        Press("save");
        Press("load");

        // Neither key writes a file or changes the scene; the two refusal texts appear in
        // key-press order.
        Assert.Null(SaveManager.Instance.GetSaveFile("Quicksave"));
        Assert.Equal(new[] { Message(DefaultStringGenerator.QUICKSAVE_CANT_IRONMAN), Message(DefaultStringGenerator.QUICKLOAD_CANT_IRONMAN) }, m_texts);
        Assert.Equal(m_firstScene, Application.loadedLevelName);
    }

    [Fact]
    public void QuickLoad_BringsBackTheQuicksaveDataAndScene()
    {
        StartGame(false);
        // The global state and turns are changed after the save, and the scene is moved to
        // "Room2", so that the load has three things to restore.
        SaveSystem.Instance.SetGlobalState("door", "open");
        Press("save");
        SaveSystem.Instance.SetGlobalState("door", "broken");
        SaveSystem.Instance.AddTurns(5);
        new LoadSceneHandler("Room2", true).Start();
        StandIn.Run(0.5f);

        Press("load");
        StandIn.Run(0.5f);

        Assert.Equal(m_firstScene, Application.loadedLevelName);
        Assert.Equal("open", SaveSystem.Instance.GetGlobalState("door").Value);
        Assert.Equal(0, SaveSystem.Instance.Data.NumTurns);
        // The load is also expected to leave no action in progress.
        Assert.False(GameController.Instance.CommandHandler.ActionsInProgress);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void LoadWindow_ListsOneSlotPerSave_LoadsTheAcceptedOne_AndResetsTheScrollBar()
    {
        // Four saves, each a fresh Easy game with i turns in scene "Room" + i and ID "Save" + i;
        // their write times rise by a day with i, so Save3 is newest.
        for (int i = 0; i < 4; i++)
        {
            SaveSystem.Instance.NewGame("Easy", false);
            SaveSystem.Instance.AddTurns(i);
            Application.LoadLevel("Room" + i);
            GameSave save = new GameSave { ID = "Save" + i };
            SaveSystem.Instance.Save(save);
            File.SetLastWriteTime(save.Info.FullName, new DateTime(2020, 1, 1 + i));
        }
        int loaded = 0;
        EventManager.Instance.Subscribe<GameLoaded>(e => loaded++);
        // The window of the interface, kept across scene loads.
        GameObject root = new GameObject("LoadWindow");
        root.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(root);
        // One slot per line, 60 units apart, so slots sit at y 0, -60, -120 and so on.
        UIGrid grid = Child<UIGrid>(root, "Grid");
        grid.maxPerLine = 1;
        grid.cellHeight = 60f;
        SGLoadSaveWindow window = root.AddComponent<SGLoadSaveWindow>();
        window.SlotGrid = grid;
        window.ScrollBar = Child<UIScrollBar>(root, "Bar");
        window.AcceptButton = Node(root, "Accept", typeof(UIButton)).AddComponent<PacButton>();
        window.SaveSlotPrefab = Node(root, "SlotPrefab", typeof(SaveSlot));
        // Activated only after every field is wired.
        root.SetActive(true);
        StandIn.Step(0.1f);

        GuiManager.Instance.Post(GuiMessages.ShowLoadDialog);
        StandIn.Step(0.1f);
        // Sorted top to bottom; slot objects are expected to be named from "00000100" upwards and
        // to list saves newest first.
        SaveSlot[] slots = grid.GetComponentsInChildren<SaveSlot>().OrderBy(s => -s.transform.localPosition.y).ToArray();
        Assert.Equal(new[] { "00000100", "00000101", "00000102", "00000103" }, slots.Select(s => s.name));
        Assert.Equal(new[] { "Save3", "Save2", "Save1", "Save0" }, slots.Select(s => s.Save.ID));
        // The third slot from the top is Save1, so the load should reach "Room1" with 1 turn.
        Click(slots[2]);
        Click(window.AcceptButton);
        StandIn.Run(0.5f);
        Assert.Equal("Room1", Application.loadedLevelName);
        Assert.Equal(1, SaveSystem.Instance.Data.NumTurns);
        Assert.Equal(1, loaded);

        // With fewer slots a bar scrolled past the new end goes to the end; under three slots, to the top.
        window.ScrollBar.scrollValue = 0.9f;
        // From 0.9: deleting Save3 leaves three slots and the bar is expected at 1; deleting Save2
        // leaves two, under three, and the bar goes to 0.
        for (int k = 0; k < 2; k++)
        {
            File.Delete(slots[k].Save.Info.FullName);
            GuiManager.Instance.Post(GuiMessages.ShowLoadDialog);
            StandIn.Step(0.1f);
            Assert.Equal(1f - k, window.ScrollBar.scrollValue);
        }
        // The reopened window lays out its new slots only.
        Assert.Equal(new[] { 0f, -60f }, grid.GetComponentsInChildren<SaveSlot>().OrderBy(s => s.name).Select(s => s.transform.localPosition.y));
        // A double click loads without Accept: remaining slots are Save1 at 0 and Save0 at -60,
        // and Save0 leads to "Room0".
        grid.GetComponentsInChildren<SaveSlot>().Single(s => s.Save.ID == "Save0").SendMessage("OnDoubleClick");
        StandIn.Run(0.5f);
        Assert.Equal("Room0", Application.loadedLevelName);
        Assert.Equal(2, loaded);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void QuickSave_NothingDuringDialogRunningActionsOrSceneChange()
    {
        StartGame(false);
        // While the options dialog is open, a quick save does nothing.
        EventManager.Instance.Post(new DialogLaunched("options"));
        Press("save");
        EventManager.Instance.Post(new DialogClosed("options"));
        // While the Hold action is in progress, a quick save does nothing.
        EventManager.Instance.Post(new QueueActionEvent(new Hold()));
        Press("save");
        EventManager.Instance.Post(new ActionCompletedEvent());
        StandIn.Step(0.1f);
        new LoadSceneHandler("Room2", true).Start();
        // The key is pressed only 0.03 seconds after the scene change starts, while it is still
        // under way.
        Press("save", 0.03f);
        Assert.Null(SaveManager.Instance.GetSaveFile("Quicksave"));
        Assert.Empty(m_texts);

        // Once the change to "Room2" has finished, the quick save goes through and records that
        // scene.
        StandIn.Run(0.5f);
        Press("save");
        Assert.Equal("Room2", SaveManager.Instance.GetSaveFile("Quicksave").Location);
    }

    [Fact]
    public void QuickLoad_WithoutQuicksave_DoesNothing()
    {
        StartGame(false);
        int loaded = 0;
        EventManager.Instance.Subscribe<GameLoaded>(e => loaded++);
        // No quicksave exists, so no load event, no pending action and no scene change are
        // expected.
        Press("load");

        Assert.Equal(0, loaded);
        Assert.False(GameController.Instance.CommandHandler.ActionsInProgress);
        Assert.Equal(m_firstScene, Application.loadedLevelName);
        Assert.Empty(StandIn.Errors);
    }
}
