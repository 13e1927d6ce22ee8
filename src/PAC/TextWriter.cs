using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the text box writers: queues messages, wraps the one being written into lines of the label's width
/// and leaves the paging to the subclass. NGUI colour tags: [rrggbb] opens, [-] closes.
/// </summary>
public abstract class TextWriter : UnityEngine.MonoBehaviour
{
    public UILabel NormalTextLabel;
    public UILabel TextLine;
    public FadingWidget NormalTextFader;
    public float FadeTime = 0.25f;
    protected bool m_flushRemainingText;
    private readonly Queue<string> m_queue = new Queue<string>();
    private readonly TextWriterData m_data = new TextWriterData();
    private bool m_startPending;

    protected TextWriterData TextData { get { return m_data; } }
    protected bool MoreVisible { get; set; }
    protected bool WritingInProgress { get; set; }
    protected bool MoreTextInQueue { get { return m_queue.Count > 0; } }
    protected bool MoreTextInCurrentMessage { get { return m_data.CurrentMessage.Count > 0; } }

    /// <summary>
    /// Queues a message. It is written at once when it is immediate or nothing else waits; otherwise the "more"
    /// request brings it.
    /// </summary>
    public void ShowText(string text, bool immediate)
    {
        m_startPending |= immediate || (!MoreTextInQueue && !MoreTextInCurrentMessage);
        m_queue.Enqueue(text);
    }

    /// <summary>
    /// The player acted: what waits is dropped and the letters in progress are flushed.
    /// </summary>
    public void Interrupt()
    {
        m_queue.Clear();
        m_data.CurrentMessage.Clear();
        m_flushRemainingText = WritingInProgress;
    }

    /// <summary>
    /// The player's "more": flushes the letters being written, else writes the next page, else the next message.
    /// </summary>
    public void More()
    {
        if (WritingInProgress)
        {
            m_flushRemainingText = true;
        }
        else if (MoreTextInCurrentMessage)
        {
            WriteNextPage();
        }
        else
        {
            m_startPending = MoreTextInQueue;
        }
    }

    public void SetVisible(bool visible)
    {
        if (visible)
        {
            FadeInText();
        }
        else
        {
            NormalTextFader.FadeEnded = null;
            FadeOutText();
        }
    }

    private void Update()
    {
        if (m_startPending && !WritingInProgress && MoreTextInQueue)
        {
            m_startPending = false;
            NewMessage();
            WriteText();
        }
    }

    protected virtual void FadeInText()
    {
        NormalTextFader.FadeEnded = null;
        NormalTextFader.FadeIn(FadeTime);
    }

    protected virtual void FadeOutText()
    {
        NormalTextFader.FadeOut(FadeTime);
    }

    /// <summary>
    /// Takes the next queued message and wraps it into CurrentMessage.
    /// </summary>
    protected virtual void NewMessage()
    {
        m_flushRemainingText = false;
        string wrapped;
        NormalTextLabel.font.WrapText(m_queue.Dequeue(), NormalTextLabel.lineWidth, 0, NormalTextLabel.supportEncoding, NormalTextLabel.symbolStyle, out wrapped);
        m_data.CurrentMessage.Clear();
        foreach (string line in wrapped.Split('\n'))
        {
            m_data.CurrentMessage.Add(line + "\n");
        }
    }

    protected void FadeOut()
    {
        MoreVisible = false;
        FadeOutText();
    }

    /// <summary>
    /// The colour tags still open at the end of the line, outermost first.
    /// </summary>
    protected string GetOpenColorTags(string line)
    {
        List<string> open = new List<string>();
        for (int start = line.IndexOf('['); start >= 0; start = line.IndexOf('[', start + 1))
        {
            int end = line.IndexOf(']', start);
            if (end < 0)
            {
                break;
            }
            string tag = line.Substring(start, end - start + 1);
            if (IsColorOpenTag(tag))
            {
                open.Add(tag);
            }
            else if (IsColorCloseTag(tag) && open.Count > 0)
            {
                open.RemoveAt(open.Count - 1);
            }
        }
        return string.Concat(open);
    }

    protected bool IsColorOpenTag(string tag)
    {
        if (tag.Length != 8 || tag[0] != '[' || tag[7] != ']')
        {
            return false;
        }
        for (int i = 1; i < 7; i++)
        {
            if (!Uri.IsHexDigit(tag[i]))
            {
                return false;
            }
        }
        return true;
    }

    protected bool IsColorCloseTag(string tag)
    {
        return tag == "[-]";
    }

    public abstract void WriteNextPage();
    protected abstract void WriteText();
}
