/*
 * Types text letter by letter while a quill sprite follows the cursor. WriteText starts a
 * coroutine that writes one CurrentMessage line per step, scrolling the oldest line out of a full
 * box, and types each line with m_letterDelay between letters, copying color tags whole. When
 * m_flushRemainingText is set, the rest of the text appears at once. The quill shows while
 * writing, pulses when more text waits, and fades out when the text is done. WritingInProgress
 * keeps a second write from starting during one that is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PAC.Utility;

public class RetroTextWriter : TextWriter
{
    public UISprite Quill;
    public FadingWidget QuillFader;

    // Internals
    private TweenPosition m_quillTweener = null;
    /// <summary>
    /// Lines written on the current page, reset at the start of each WriteTextWithQuill.
    /// </summary>
    private int m_currentLine = 0;
    /// <summary>
    /// Seconds between letters, and also the length of each quill tween, so the quill reaches each
    /// position as the next letter appears.
    /// </summary>
    private float m_letterDelay = 0.02f;

    protected override void FadeInText()
    {
        base.FadeInText();
        // For example, with maxLineCount 4, two lines written on this page and three still queued,
        // 3 + 2 > 4 turns the marker on.
        MoreVisible = TextData.CurrentMessage.Count + m_currentLine > NormalTextLabel.maxLineCount;

        if (WritingInProgress)
        {
            ShowQuill();
        }
        else if (MoreTextInQueue || MoreTextInCurrentMessage)
        {
            MoveQuillToNextLetter(false, true);
            PulseQuill(QuillFader);
        }
    }

    protected override void FadeOutText()
    {
        base.FadeOutText();
        HideQuill();
    }

    protected override void NewMessage()
    {
        base.NewMessage();
        // This writer doesn't fade between pages, so any pending fade callback is dropped and the
        // label is forced fully opaque.
        NormalTextFader.FadeEnded = null;
        NormalTextFader.Alpha = 1.0f;
    }

    public override void WriteNextPage()
    {
        // The next page starts typing at once, with no fade-out first.
        if (!WritingInProgress)
            WriteText();
    }

    protected override void WriteText()
    {
        // use coroutine to write lines
        StartCoroutine(WriteTextWithQuill());
    }

    private IEnumerator WriteTextWithQuill()
    {
        WritingInProgress = true;
        MoreVisible = TextData.CurrentMessage.Count > NormalTextLabel.maxLineCount;
        yield return new WaitForEndOfFrame();

        ShowQuill();
        m_currentLine = 0;

        // Write one message line at a time
        while (m_currentLine < NormalTextLabel.maxLineCount && TextData.CurrentMessage.Count > 0)
        {
            // When the box is full, the oldest line scrolls out first, so the box never holds more
            // than maxLineCount lines.
            if (TextData.LinesInBox.Count >= NormalTextLabel.maxLineCount)
                BumpTextLine();

            m_currentLine++;

            // Yielding the nested coroutine waits until this line is fully typed before the loop
            // moves on.
            yield return StartCoroutine(WriteTextLine());
        }

        // Both branches place the quill just after the last letter; it pulses if more text waits,
        // otherwise it fades away.
        if (MoreTextInQueue || MoreTextInCurrentMessage)
        {
            MoveQuillToNextLetter(false, true);
            PulseQuill(QuillFader);
        }
        else
        {
            MoveQuillToNextLetter(false, true);
            HideQuill();
        }

        m_flushRemainingText = false;
        WritingInProgress = false;
    }

    private void BumpTextLine()
    {
        // Clear Text Box
        if (TextData.LinesInBox.Count > 0)
        {
            // Color continuation
            string currentColor = GetOpenColorTags(TextData.LinesInBox[0]);

            TextData.LinesInBox.RemoveAt(0);

            if (TextData.LinesInBox.Count > 0)
                TextData.LinesInBox[0] = TextData.LinesInBox[0].Insert(0, currentColor);

            NormalTextLabel.text = string.Empty;
            foreach (string line in TextData.LinesInBox)
            {
                NormalTextLabel.text = NormalTextLabel.text + line;
            }
        }
    }

    /// <summary>
    /// Takes the first message line and adds it to LinesInBox before typing, so quill height uses
    /// the new line count. Letters go into both NormalTextLabel, the whole box, and TextLine, the
    /// current line only, whose printed width sets the quill's x.
    /// </summary>
    private IEnumerator WriteTextLine()
    {
        TextLine.text = string.Empty;

        string remainingLine = TextData.CurrentMessage[0];
        TextData.CurrentMessage.RemoveAt(0);

        TextData.LinesInBox.Add(remainingLine); // using this for placement

        if(m_flushRemainingText)
        {
            NormalTextLabel.text = NormalTextLabel.text + remainingLine;
            TextLine.text = TextLine.text + remainingLine;
        }
        else
        {
            bool quillWiggle = false;
            bool skippedSpace = false;
            MoveQuillToNextLetter(quillWiggle, false);

            while (remainingLine.Length > 0)
            {
                string nextCharacter = remainingLine.Substring(0, 1);

                // Check for tags
                bool lookForTag = nextCharacter == "[";
                // A run of back-to-back color tags is appended whole with no delay. A '[' that
                // starts no color tag, or has no ']', is typed as an ordinary letter. For example,
                // "[ff0000]Hi" appends the tag at once, then types 'H' and 'i'.
                while (lookForTag)
                {
                    lookForTag = false; // clear

                    int endBracket = remainingLine.IndexOf(']');
                    if (endBracket > 0)
                    {
                        string tag = remainingLine.Substring(0, endBracket + 1);

                        if (IsColorOpenTag(tag) || IsColorCloseTag(tag))
                        {
                            // Is a tag, do not count the characters.
                            NormalTextLabel.text = NormalTextLabel.text + tag;
                            TextLine.text = TextLine.text + tag;

                            remainingLine = remainingLine.Remove(0, endBracket + 1);

                            if (remainingLine.Length == 0)
                                break;

                            nextCharacter = remainingLine.Substring(0, 1);
                            lookForTag = nextCharacter == "[";
                        }
                    }
                }

                if (remainingLine.Length == 0)
                    break;

                // Not a tag, add character as normal
                NormalTextLabel.text = NormalTextLabel.text + nextCharacter;
                TextLine.text = TextLine.text + nextCharacter;
                remainingLine = remainingLine.Substring(1);

                // For Quill Movement
                if (nextCharacter == " ")
                {
                    quillWiggle = false;
                    skippedSpace = true;
                }

                MoveQuillToNextLetter(quillWiggle, true);

                if (skippedSpace)
                    skippedSpace = false;
                else
                    quillWiggle = !quillWiggle;

                yield return new WaitForSeconds(m_letterDelay);

                // Checked after every delay, so a flush request mid-line dumps the rest of the
                // line, tags included, in one go.
                if(m_flushRemainingText)
                {
                    NormalTextLabel.text = NormalTextLabel.text + remainingLine;
                    TextLine.text = TextLine.text + remainingLine;
                    remainingLine = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// X is TextLine's printed width times its scale plus its x position, which falls just after
    /// the last typed letter. Y steps down one label-scale height per line in the box (at least
    /// one) from the label's y, then rises 0.375 of a line when wiggling, else 0.125. For example,
    /// with scale 20, label y 0 and two lines: -40 + 7.5 = -32.5 when wiggling, otherwise -37.5.
    /// </summary>
    private void MoveQuillToNextLetter(bool wiggle, bool tween)
    {
        // this is where the NEXT character may be
        Vector2 printScale = TextLine.font.CalculatePrintedSize(TextLine.processedText, TextLine.supportEncoding, TextLine.symbolStyle);

        // Remember current position
        Vector3 tickPosition = new Vector3(Quill.transform.localPosition.x, Quill.transform.localPosition.y, Quill.transform.localPosition.z);
        tickPosition.x = printScale.x * ((TextLabel)TextLine).transform.localScale.x + TextLine.transform.localPosition.x;
        if (wiggle)
        {
            tickPosition.y = Mathf.Max(TextData.LinesInBox.Count, 1) * -((TextLabel)NormalTextLabel).transform.localScale.y + ((TextLabel)NormalTextLabel).transform.localPosition.y + ((TextLabel)NormalTextLabel).transform.localScale.y * 0.375f;
        }
        else
        {
            tickPosition.y = Mathf.Max(TextData.LinesInBox.Count, 1) * -((TextLabel)NormalTextLabel).transform.localScale.y + ((TextLabel)NormalTextLabel).transform.localPosition.y + ((TextLabel)NormalTextLabel).transform.localScale.y * 0.125f;
        }
        
        if(m_quillTweener != null)
            DestroyImmediate(m_quillTweener);

        if (tween)
            TweenPosition.Begin(Quill.gameObject, m_letterDelay, tickPosition);
        else
            Quill.transform.localPosition = tickPosition;
    }

    private void MoveQuillToRestingPlace(bool tween)
    {
        // Remember current position
        Vector3 tickPosition = new Vector3(Quill.transform.localPosition.x, Quill.transform.localPosition.y, Quill.transform.localPosition.z);
        tickPosition.x = NormalTextLabel.transform.localPosition.x + NormalTextLabel.lineWidth * 0.95f;

        tickPosition.y = (NormalTextLabel.maxLineCount + 1) * -((TextLabel)NormalTextLabel).transform.localScale.y + ((TextLabel)NormalTextLabel).transform.localPosition.y + ((TextLabel)NormalTextLabel).transform.localScale.y * 0.125f;

        if (m_quillTweener != null)
            DestroyImmediate(m_quillTweener);

        if (tween)
            TweenPosition.Begin(Quill.gameObject, 0.5f, tickPosition);
        else
            Quill.transform.localPosition = tickPosition;
    }

    // Widget Delegates
    private void PulseQuill(IFader fader)
    {
        QuillFader.FadeEnded = PulseQuill;
        if (QuillFader.Alpha == 0.0f)
        {
            QuillFader.FadeIn(0.75f);
        }
        else
        {
            QuillFader.FadeOut(0.75f);
        }
    }

    public void HideQuill()
    {
        // Clearing the handler first ends any pulse loop before the final fade.
        QuillFader.FadeEnded = null;
        QuillFader.FadeOut(FadeTime);
    }

    private void ShowQuill()
    {
        QuillFader.FadeEnded = null;
        QuillFader.FadeIn(FadeTime);
    }
}
