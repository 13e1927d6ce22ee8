/*
 * Maximized text-box state. Activating it tweens the box to MaximizedY, shows the minimize button
 * and scroll bar, and fades in a scroll panel filled with the message history; deactivating hides
 * them and fades the panel out. Both tell MapMouseDragSetter. AddMessage keeps up to
 * MaxNumMessages messages, newest first.
 */
using UnityEngine;
using System.Collections.Generic;
using PAC.Utility;
using PAC.Main;

public class TextBoxMaximized : TextBoxState
{
    public float MaximizedY = 100;

    public GameObject MinButton;
    public GameObject ScrollBar;
    public UIDraggablePanel ScrollPanel;
    public UILabel ScrollingLabel;

    public PanelDisabler ScrollFader;

    public int MaxNumMessages = 10;
    private List<string> m_messages = new List<string>();

	// Use this for initialization
	void Start () 
	{
        // Starts with the scroll panel hidden at once (speed 0); the fade-end handler is set
        // first.
        ScrollFader.FadeEnded = OnFadeScrollComplete;
        ScrollFader.SetActive(false, 0.0f);
	}

    public void OnFadeScrollComplete(IFader fader)
    {
        // The label is emptied only when the panel has fully faded out.
        if (ScrollFader.Alpha == 0.0f)
        {
            ScrollingLabel.text = string.Empty;
        }

        
    }

    public override void SetActive(float speed)
    {
        base.SetActive(speed);
        TweenPosition.Begin(this.gameObject, speed, new Vector3(this.transform.position.x, this.MaximizedY, this.transform.position.z));
        // Scrolls the panel back to its start before the history is shown.
        ScrollPanel.ResetPosition();
        ScrollFader.SetActive(true, speed); 
        MinButton.SetActive(true);
        ScrollBar.SetActive(true);
        ShowScrollingText();
        var map_mouse_drag_setter = PAC.Main.GameController.Instance.GetObject<MapMouseDragSetter>();
        if (map_mouse_drag_setter != null)
        {
            map_mouse_drag_setter.IsTextBoxMaximized = true;
            map_mouse_drag_setter.UpdateDragValue();
        }
    }

    public override void SetInactive(float speed)
    {
        base.SetInactive(speed);
        MinButton.SetActive(false);
        ScrollBar.SetActive(false);
        ScrollFader.SetActive(false, speed); 
        var map_mouse_drag_setter = PAC.Main.GameController.Instance.GetObject<MapMouseDragSetter>();
        if (map_mouse_drag_setter != null)
        {
            map_mouse_drag_setter.IsTextBoxMaximized = false;
            map_mouse_drag_setter.UpdateDragValue();
        }
    }

    public void AddMessage(string text)
    {
        // Messages are stored newest first, so the oldest are dropped from the end: with 10 stored
        // and a limit of 10, one is removed before the new one goes in front.
        while (m_messages.Count >= MaxNumMessages)
            m_messages.RemoveAt(m_messages.Count - 1);

        m_messages.Insert(0, text);

        // On a new message the label collider's z centre is set to 0.1; ShowScrollingText sets it
        // to -0.02.
        Vector3 center = (ScrollingLabel.gameObject.GetComponent("BoxCollider") as BoxCollider).center;
        (ScrollingLabel.gameObject.GetComponent("BoxCollider") as BoxCollider).center = new Vector3(center.x, center.y, 0.1f);
    }

    private void ShowScrollingText()
    {
        ScrollingLabel.text = string.Empty;
        
        string text = string.Empty;
        int count = 0;
        foreach(string message in m_messages)
        {
            text += message;
            count++;

            // Blank lines go only between messages: ["b", "a"] becomes "b\n\na".
            if (count < m_messages.Count)
                text += "\n" + "\n";
        }

        ScrollingLabel.text = text;

        Vector3 center = (ScrollingLabel.gameObject.GetComponent("BoxCollider") as BoxCollider).center;
        (ScrollingLabel.gameObject.GetComponent("BoxCollider") as BoxCollider).center = new Vector3(center.x, center.y, -0.02f);
    }
}
