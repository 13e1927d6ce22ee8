/*
 * Pages text one box at a time. WriteNextPage, when no write is running, fades the label out, and
 * at fade end WriteText drops up to maxLineCount old lines from LinesInBox and moves up to
 * maxLineCount new lines in from CurrentMessage. It then rebuilds the label from LinesInBox and
 * fades it back in. Color tags still open on a dropped line are carried onto the next line, so
 * colors continue across pages.
 */
using UnityEngine;


public class NormalTextWriter : TextWriter
{
    protected override void FadeInText()
    {
        base.FadeInText();
        // The "more" marker shows while any unread message lines remain.
        MoreVisible = TextData.CurrentMessage.Count > 0;
    }

    public override void WriteNextPage()
    {
        if (!WritingInProgress)
            FadeOutTextAndWriteNextPage();
    }

    private void FadeOutTextAndWriteNextPage()
    {
        // The handler is set before the fade starts, so the next page is written once the label is
        // fully faded.
        NormalTextFader.FadeEnded = WriteNextPageOnFadeComplete;
        FadeOut();
    }

    private void WriteNextPageOnFadeComplete(PAC.Utility.IFader fader)
    {
        WriteText();
    }

    protected override void WriteText()
    {
        WritingInProgress = true;

        // Get Color for working message
        string currentColor = string.Empty;

        // Clear Text Box
        for (int i = 0; i < NormalTextLabel.maxLineCount; i++)
        {
            if (TextData.LinesInBox.Count <= 0)
                break; // no more lines

            // Color continuation
            currentColor = GetOpenColorTags(TextData.LinesInBox[0]);

            TextData.LinesInBox.RemoveAt(0);

            if (TextData.LinesInBox.Count > 0)
            {
                TextData.LinesInBox[0] = TextData.LinesInBox[0].Insert(0, currentColor);
                currentColor = string.Empty;
            }
        }

        // Write Lines to Text Box
        for (int i = 0; i < NormalTextLabel.maxLineCount; i++)
        {
            if (TextData.CurrentMessage.Count <= 0)
                break; // no more message lines

            TextData.LinesInBox.Add(currentColor + TextData.CurrentMessage[0]);
            TextData.CurrentMessage.RemoveAt(0);

            // Only the first new line receives the carried color.
            currentColor = string.Empty;
        }

        // Create Text from Lines
        NormalTextLabel.text = string.Empty;
        foreach (string line in TextData.LinesInBox)
        {
            NormalTextLabel.text = NormalTextLabel.text + line;
        }

        m_flushRemainingText = false;
        WritingInProgress = false;

        FadeInText();
    }
}
