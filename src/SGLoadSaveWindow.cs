/*
 * Lists save slots in a sorted UIGrid with a scroll bar. Each slot is built from SaveSlotPrefab,
 * tracked in m_saveSlots and named with a zero-padded number, so grid sorting follows that number.
 * Repositioning waits for the end of the frame, when objects passed to Destroy that frame are
 * gone. Show and Hide tell MapMouseDragSetter whether the window is open.
 */
using UnityEngine;
using System.Collections;

using PAC.GUI;
using PAC.Save;
using PAC.Main;

public class SGLoadSaveWindow : PAC.GUI.LoadSaveWindow
{

    public UIGrid SlotGrid;
    public UIScrollBar ScrollBar;
    public int TotalSaveCount = 10;
    /// <summary>
    /// Slot count at the previous reposition, used to scale the scroll check when slots are
    /// removed.
    /// </summary>
    private int m_oldSlotCount = 0;


    //
    // Unity
    //

    protected override void DoAwake()
    {
        base.DoAwake();
        SlotGrid.sorted = true;
    }


    public override int GetNumSaveSlots()
    {
        // The number of save slots reported is the grid's maxPerLine.
        return SlotGrid.maxPerLine;
    }


    protected override SaveSlot AddSaveSlot(GameSave info, string prefix, bool allowDeletion, int slotNum = -1)
    {
        GameObject savegameObject = NGUITools.AddChild(SlotGrid.gameObject, SaveSlotPrefab);
        SaveSlot saveSlot = savegameObject.GetComponent<SaveSlot>();
        saveSlot.Setup(info, OnSaveSlotSelected, this.transform, allowDeletion, prefix);
        saveSlot.DoubleClickHandler = DoubleClickHandler;

        // Name and position it.
        if (slotNum == -1)
            slotNum = m_saveSlots.Count + 100; // create offset so numbers will sort properly

        saveSlot.transform.name = slotNum.ToString("D8");

        m_saveSlots.Add(saveSlot);
        return saveSlot;
    }

    /// <summary>
    /// A double-click selects the slot and accepts it in one step.
    /// </summary>
    private void DoubleClickHandler(SaveSlot slot)
    {
        OnSaveSlotSelected(slot);
        OnAcceptClick(null);
    }

    protected override void RemoveSaveSlot(SaveSlot info)
    {
        if (info == null)
            return;

        // Remove from list
        m_saveSlots.Remove(info);
        Destroy(info.gameObject);
    }


    protected override void RepositionSlots()
    {
        StartCoroutine(RepositionNextFrame());
      
    }

    /// <summary>
    /// Repositions the slot grid and adjusts the scroll bar at the end of the frame.
    /// </summary>
    IEnumerator RepositionNextFrame()
    {
        yield return new WaitForEndOfFrame();

        SlotGrid.Reposition();

        if (m_saveSlots.Count < 3)
        {
            // Setting 1 and then 0 makes the value change even if it was already 0, so the bar
            // responds to the reset.
            ScrollBar.scrollValue = 1.0f;
            ScrollBar.scrollValue = 0.0f;
        }
        else if (m_saveSlots.Count > 0)
        {
            // For example, scroll 0.8 with 10 slots before and 5 now gives 0.8 × 2 = 1.6 > 1, so
            // the bar jumps to the end.
            if (ScrollBar.scrollValue * ((float)m_oldSlotCount / (float)m_saveSlots.Count) > 1.0f)
            {
                ScrollBar.scrollValue = 0.0f;
                ScrollBar.scrollValue = 1.0f;
            }
        }

        m_oldSlotCount = m_saveSlots.Count;
    }

    public override void Show()
    {
        base.Show();
        var map_mouse_drag_setter = PAC.Main.GameController.Instance.GetObject<MapMouseDragSetter>();
        if (map_mouse_drag_setter != null)
        {
            // The flag records that the window is open, and UpdateDragValue applies it; Hide
            // clears it the same way.
            map_mouse_drag_setter.InLoadSaveWindow = true;
            map_mouse_drag_setter.UpdateDragValue();
        }
    }

    public override void Hide()
    {
        base.Hide();
        var map_mouse_drag_setter = PAC.Main.GameController.Instance.GetObject<MapMouseDragSetter>();
        if (map_mouse_drag_setter != null)
        {
            map_mouse_drag_setter.InLoadSaveWindow = false;
            map_mouse_drag_setter.UpdateDragValue();
        }
    }
}
