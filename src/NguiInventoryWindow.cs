/*
 * Shows inventory stacks one page at a time in an NGUI grid, where a page is three grid rows.
 * RebuildPacItemList reuses, updates, creates or destroys item objects so they match the current
 * page's stacks, and the base add, remove and state hooks call it. A page change stores a target
 * first stack and fades the drag panel out; the fade-out callback then applies the target and
 * rebuilds. New items pulse a tab: the foreground tab while the window is open, the background tab
 * while it is hidden.
 */
using PAC.GUI;
using PAC.GUI.Windows.Events;
using PAC.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PAC.Main;
using PAC.GameData.Serializables;
using PAC.EventSystem;
using PAC.GUI.Objects;
using UnityEngine;

public class NguiInventoryWindow : InventoryWindow
{
    /// <summary>
    /// Objects for the current page only, sorted by object name. Each name is a zero-padded stack
    /// index, so list order equals stack order.
    /// </summary>
    private List<PacInventoryItem> m_pacInventoryItems = new List<PacInventoryItem>();

    private int m_maxVisibleStacks = 3 * 7;         //Any more than this gets cut off
    private int m_rowSize = 7;

    /// <summary>
    /// False while a page change is running. Page requests are ignored until it becomes true again.
    /// </summary>
    private bool m_scrollComplete = true;
    private float m_scrollSpeed = 1.0f;
    private float m_tabPulseRate = 0.75f;   //time in seconds from opaque to transparent to opque

    private int m_FGTabPulseCount = 4;      //Number of times to pulse the tab in the FG before moving the pulse to the BG

    public float FadeDurration = 1.0f;

    public FadingPanel DragPanel;
    public UIImageButton LeftButton;
    public UIImageButton RightButton;

    public GameObject Tab;
    public UIWidget FGTab;
    public UIWidget BGTab;

    private float m_fgLabelDefaultAlpha;
    private float m_bgLabelDefaultAlpha;

    private TweenAlpha m_fgTabTween;
    private TweenAlpha m_bgTabTween;

    private int m_firstVisibleStack = 0;

    private bool m_isScrolling = false;

    private int m_currentVisibleStacks = 0;

    /// <summary>
    /// The target first stack for the next page change. EnableScrollButtons also reads it to decide
    /// whether the left button is enabled.
    /// </summary>
    private int m_scrollToFirst = 0;


    public static int SortByName(PacInventoryItem a, PacInventoryItem b)
    {
        return string.Compare(a.transform.name, b.transform.name);
    }

    protected override void DoStart()
    {
        base.DoStart();

        if(Tab != null)
        {
            Tab.SetActive(false);
        }

        m_fgLabelDefaultAlpha = FGTab.alpha;
        m_bgLabelDefaultAlpha = BGTab.alpha;

        DragPanel.Alpha = 0.0f;

        UIGrid gridComponent = this.GetComponentInChildren<UIGrid>();
        gridComponent.sorted = true;

        m_rowSize = gridComponent.maxPerLine;
        // With 7 items per line, a page holds 21 stacks.
        m_maxVisibleStacks = m_rowSize * 3;

        m_currentVisibleStacks = m_maxVisibleStacks;
        m_firstVisibleStack = 0;
    }

    protected override void AddMessageHandlers()
    {
        base.AddMessageHandlers();
        GuiManager.Instance.AddHandler(GuiMessages.PageInventoryForward, OnPageInventoryForward);
        GuiManager.Instance.AddHandler(GuiMessages.PageInventoryBackward, OnPageInventoryBackward);
        GuiManager.Instance.AddHandler<string>("PulseInventoryTab", OnPulseTab);
        GuiManager.Instance.AddHandler<string>("StopPulseInventoryTab", OnStopPulseTab);
    }

    protected override void RemoveMessageHandlers()
    {
        base.RemoveMessageHandlers();
        GuiManager.Instance.RemoveHandler(GuiMessages.PageInventoryForward, OnPageInventoryForward);
        GuiManager.Instance.RemoveHandler(GuiMessages.PageInventoryBackward, OnPageInventoryBackward);
        GuiManager.Instance.RemoveHandler<string>("PulseInventoryTab", OnPulseTab);
        GuiManager.Instance.RemoveHandler<string>("StopPulseInventoryTab", OnStopPulseTab);
    }

    protected override void AddVisualItem(int stackNum)
    {
        // Only stacks in [first, first + count) need a rebuild. With first 21 and count 21, that
        // is stacks 21 to 41.
        if(stackNum >= m_firstVisibleStack && stackNum < m_firstVisibleStack + m_currentVisibleStacks)
        {
            RebuildPacItemList();
        }
        EnableScrollButtons();
        PulseTab();
    }
    
    protected override void RemoveVisualItem(int stackNum)
    {
        // A removal before the end of the page can shift later stacks into view, so removals
        // before the page also rebuild.
        if(stackNum < m_firstVisibleStack + m_currentVisibleStacks)
        {
            RebuildPacItemList();
        }
        // If a page past the first became empty, the window steps back one page. It uses the fade
        // while open and jumps directly while hidden; for example, first 21 with page size 21
        // gives 0.
        if(m_pacInventoryItems.Count == 0 && m_firstVisibleStack > 0)
        {
            if(m_state == WindowState.INWAITING)
            {
                OnPageInventoryBackward();
            }
            else 
            {
                m_scrollToFirst = Math.Max(0, m_firstVisibleStack - m_maxVisibleStacks);
                m_firstVisibleStack = m_scrollToFirst;
                RebuildPacItemList();
            }
        }
        EnableScrollButtons();
    }

    protected override void ChangeVisualItemState(int stackNum, string oldState, string newState)
    {
        if(stackNum >= m_firstVisibleStack && stackNum < m_firstVisibleStack + m_currentVisibleStacks)
        {
            RebuildPacItemList();
        }
    }

    private bool m_pulsingBGTab = false;
    private int m_pulsingFGTabCount = 0;

    private void PulseTab()
    {
        // The tab does not pulse while the base class is rebuilding.
        if (m_rebuilding == true)
        {
            return;
        }

        if (m_state == WindowState.OUTAWAY)
        {
            PulseBGTab();
        }
        else
        {
            PulseFGTab();
        }
    }

    private void PulseBGTab()
    {
        m_pulsingBGTab = true;
        // Ping-pongs between 1 and 0 without end. It stops when Show or OnStopPulseTab tweens the
        // tab back to its default alpha.
        m_bgTabTween = TweenAlpha.Begin(BGTab.gameObject, m_tabPulseRate, 0.0f);
        m_bgTabTween.to = 0.0f;
        m_bgTabTween.from = 1.0f;
        m_bgTabTween.style = UITweener.Style.PingPong;
    }

    private void PulseFGTab()
    {
        // Each request adds four pulses, but the tween and countdown start only when the count was
        // zero. A later request therefore just lengthens the pulse: one request at 0.75 seconds
        // lasts 4 × 0.75 = 3 seconds.
        m_pulsingFGTabCount += m_FGTabPulseCount;
        if(m_pulsingFGTabCount == m_FGTabPulseCount)
        {
            m_fgTabTween = TweenAlpha.Begin(FGTab.gameObject, m_tabPulseRate, 0.0f);
            m_fgTabTween.to = 0.0f;
            m_fgTabTween.from = 1.0f;
            m_fgTabTween.style = UITweener.Style.PingPong;

            StartCoroutine(WaitForFGPulseComplete());
        }
    }

    private IEnumerator WaitForFGPulseComplete()
    {
        // Counts down one pulse per m_tabPulseRate seconds, then fades the tab back to its stored
        // default alpha.
        while (m_pulsingFGTabCount > 0)
        {
            yield return new WaitForSeconds(m_tabPulseRate);
            m_pulsingFGTabCount--;
        }

        m_fgTabTween = TweenAlpha.Begin(FGTab.gameObject, m_tabPulseRate, m_fgLabelDefaultAlpha);
    }

    public override void Show()
    {
        base.Show();
        if (Tab != null)
        {
            Tab.SetActive(true);
        }

        // Opening the window ends a background pulse that started while it was hidden.
        if (m_pulsingBGTab == true)
        {
            m_pulsingBGTab = false;
            m_bgTabTween = TweenAlpha.Begin(BGTab.gameObject, m_tabPulseRate, m_bgLabelDefaultAlpha);
        }

		m_state = WindowState.INWAITING;
        EnableScrollButtons();
        Grid.GetComponent<UIGrid>().Reposition();
        DragPanel.FadeIn(FadeDurration);
        GuiManager.Instance.Post(GuiMessages.HidePopupCommands);
    }

    public override void Hide()
    {
        base.Hide();

        if (Tab != null)
        {
            Tab.SetActive(false);
        }
        m_state = WindowState.OUTAWAY;
        DragPanel.FadeOut(FadeDurration);
        GuiManager.Instance.Post(GuiMessages.HidePopupCommands);
    }

    protected override void RepositionItems()
    {
        Grid.GetComponent<UIGrid>().Reposition();
        // Items handed to Destroy remain until the frame ends. The grid is therefore repositioned
        // again after the next fixed update, and the flag keeps at most one delayed pass pending.
        if (m_repositioningItems == false)
        {
            m_repositioningItems = true;
            StartCoroutine(RepositionAfterFrame());
        }
    }

    private bool m_repositioningItems = false;

    private IEnumerator RepositionAfterFrame()
    {
        yield return new WaitForFixedUpdate();
        Grid.GetComponent<UIGrid>().Reposition();
        m_repositioningItems = false;
    }


    private void EnableScrollButtons()
    {
        if (m_state == WindowState.INWAITING)
        {
            // Left is enabled when the target first stack is past zero, and right when stacks
            // exist beyond the page. Nothing changes while the window is hidden.
            EnableButton(LeftButton, m_scrollToFirst > 0);
            EnableButton(RightButton, (m_itemStacks.Count > (m_firstVisibleStack + m_currentVisibleStacks)));

            if (LeftButton.isEnabled || RightButton.isEnabled)
            {
                PAC.EventSystem.EventManager.Instance.Post(new InventoryScrollableEvent());
            }
        }
    }

    private void EnableButton(UIImageButton button, bool enabled)
    {
        if (button != null)
        {
            // A disabled button is also made fully transparent.
            if (enabled == true)
            {
                button.target.alpha = 1.0f;
            }
            else
            {
                button.target.alpha = 0.0f;
            }
            button.isEnabled = enabled;
        }
    }

    private void RebuildPacItemList()
    {
        // Walks the page's stacks and the sorted item list in step: stackNum indexes the stacks
        // and pacItemElementNum indexes the items.
        int pacItemElementNum = 0;
        int stackNum = m_firstVisibleStack;
        // The last page may be short. With 30 stacks, first 21 and count 21, lastStack is 30, so
        // nine items are built.
        int lastStack = Math.Min(m_itemStacks.Count, m_firstVisibleStack + m_currentVisibleStacks);

        SortPacItemList();
        //Update the list
        int itemsAdded = 0;
        int itemsRemoved = 0;
        int itemsStateChanged = 0;
        int itemsQuantityChanged = 0;
        int itemsNameChanged = 0;

        while (stackNum < lastStack)
        {
            InventoryItemStack nextStack = m_itemStacks[stackNum];
            PacInventoryItem currentItem;
            if (pacItemElementNum < m_pacInventoryItems.Count)
            {
                currentItem = m_pacInventoryItems[pacItemElementNum];
            }
            else
            {
                // A new item lands at index pacItemElementNum, because that equals the list count
                // here.
                currentItem = AddPacInventoryItem(stackNum);
                itemsAdded++;
            }

            string itemUniqueID = nextStack.FirstItem;

            if (currentItem.UniqueID != itemUniqueID)
            {
                // A differing first item with the same static ID and state is set up again.
                // Otherwise the item is destroyed, and continue retries the same stack against the
                // next item or a new one.
                if (currentItem.StaticData.ID == nextStack.StaticID && currentItem.CurrentState.ID == nextStack.StateID)
                {
                    currentItem.Setup(nextStack.FirstItem);
                    itemsNameChanged++;
                }
                else
                {
                    m_pacInventoryItems.Remove(currentItem);
                    Destroy(currentItem.gameObject);
                    itemsRemoved++;
                    continue;
                }
            }

            if (currentItem.CurrentState.ID != nextStack.StateID)
            {
                currentItem.ChangeState(nextStack.StateID, 0.5f);
                itemsStateChanged++;
            }

            if (currentItem.Quantity != nextStack.Quantity)
            {
                currentItem.Quantity = nextStack.Quantity;
                itemsQuantityChanged++;
            }

            // Stack 5 becomes 00000005 and stack 12 becomes 00000012, so sorting by name follows
            // numeric order.
            string newName = stackNum.ToString("D8");
            if (newName != currentItem.transform.name)
            {
                currentItem.transform.name = newName;
                itemsNameChanged++;
            }

            stackNum++;
            pacItemElementNum++;
        }

        // Items left over after the last stack are destroyed from the end of the list, for example
        // when the page shrank.
        while (m_pacInventoryItems.Count > pacItemElementNum)
        {
            PacInventoryItem extraItem = m_pacInventoryItems[m_pacInventoryItems.Count - 1];
            m_pacInventoryItems.Remove(extraItem);
            Destroy(extraItem.gameObject);
            itemsRemoved++;
        }

        SortPacItemList();
        RepositionItems();
    }

    private PacInventoryItem AddPacInventoryItem(int stackNum)
    {
        InventoryItemStack nextStack = m_itemStacks[stackNum];
        GameObject newItemObject = NGUITools.AddChild(Grid, InventoryItemPrefab);
        PacInventoryItem newItem = newItemObject.GetComponent<PacInventoryItem>();
        newItem.Setup(nextStack.FirstItem);
        newItem.Quantity = nextStack.Quantity;
        newItem.transform.name = stackNum.ToString("D8");
        m_pacInventoryItems.Add(newItem);
        return newItem;
    }
    
    private void SortPacItemList()
    {
        m_pacInventoryItems.Sort(SortByName);
    }

    private void OnPageInventoryForward()
    {
        // Forward paging needs the window open, no page change running and stacks beyond the page.
        // The target advances a full page and takes effect after the fade-out.
        if (m_state == WindowState.INWAITING && m_scrollComplete == true && m_itemStacks.Count > (m_firstVisibleStack + m_currentVisibleStacks))
        {
            m_scrollComplete = false;
            m_scrollToFirst += m_maxVisibleStacks;
            DragPanel.FadeEnded = OnPageFadeOutComplete;
            DragPanel.FadeOut(FadeDurration);
        }
    }

    private void OnPageInventoryBackward()
    {
        if (m_state == WindowState.INWAITING && m_scrollComplete == true && m_firstVisibleStack > 0)
        {
            m_scrollComplete = false;
            // Steps back one page without going below zero: first 42 with page size 21 gives 21,
            // and first 21 gives 0.
            m_scrollToFirst = Math.Max(0, m_firstVisibleStack - m_maxVisibleStacks);
            DragPanel.FadeEnded = OnPageFadeOutComplete;
            DragPanel.FadeOut(FadeDurration);
        }
    }

    private void OnPageFadeOutComplete(IFader fader)
    {
        m_scrollComplete = true;
        // Cleared so that later fades from Show or Hide do not apply the page change again.
        DragPanel.FadeEnded = null;

        m_firstVisibleStack = m_scrollToFirst;
        m_currentVisibleStacks = m_maxVisibleStacks;

        RebuildPacItemList();

        // If the window was hidden during the fade, the page is rebuilt but the panel stays faded
        // out.
        if (m_state == WindowState.OUTAWAY)
        {
            return;
        }

        DragPanel.FadeIn(FadeDurration);
        EnableScrollButtons();
    }

    private void ScrollInventory(float scrollSpeed)
    {
        if (m_scrollComplete == true)
        {
            EnableScrollButtons();
            m_scrollSpeed = scrollSpeed;
            m_scrollComplete = false;
            StartCoroutine(ScrollInventoryFrame());    
        }
    }

    /// <summary>
    /// Scrolls the drag panel by speed times frame time on each fixed update until
    /// ScrollFinishedCallback clears m_isScrolling. It then applies the target page and rebuilds,
    /// and one fixed update later restricts the panel to its bounds.
    /// </summary>
    private IEnumerator ScrollInventoryFrame()
    {
        m_isScrolling = true;

        UIDraggablePanel uiDragPanel = this.GetComponentInChildren<UIDraggablePanel>();

        while (m_isScrolling)
        {
            uiDragPanel.Scroll(m_scrollSpeed * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
        
        m_firstVisibleStack = m_scrollToFirst;
        m_currentVisibleStacks = m_maxVisibleStacks;
        RebuildPacItemList();

        yield return new WaitForFixedUpdate();

        uiDragPanel.RestrictWithinBounds(true);

        EnableScrollButtons();

        m_scrollComplete = true;

    }

    private void ScrollFinishedCallback()
    {
        m_isScrolling = false;
    }

    protected override void OnItemEquipped(InventoryItem e)
    {
        // Only current-page items have objects, so an item on another page is ignored.
        PacInventoryItem item = m_pacInventoryItems.Find((PacInventoryItem x) => { return x.UniqueID == e.UniqueID; });

        if (item != null)
        {
            item.Equipped = true;
        }
    }

    protected override void OnItemUnEquipped(InventoryItem e)
    {
        PacInventoryItem item = m_pacInventoryItems.Find((PacInventoryItem x) => { return x.UniqueID == e.UniqueID; });

        if (item != null)
        {
            item.Equipped = false;
        }
    }

    private void OnPulseTab(string arg1)
    {
        if (arg1 == InventoryCategory)
        {
            PulseTab();
        }
    }

    private void OnStopPulseTab(string arg1)
    {
        // Stops only the background pulse. A running foreground pulse finishes its own countdown.
        if (arg1 == InventoryCategory && m_pulsingBGTab == true)
        {
            m_pulsingBGTab = false;
            m_bgTabTween = TweenAlpha.Begin(BGTab.gameObject, m_tabPulseRate, m_bgLabelDefaultAlpha);
        }
    }
}
