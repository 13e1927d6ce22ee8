using UnityEngine;

public abstract class TextWriter : UnityEngine.MonoBehaviour
{
    public UILabel NormalTextLabel;
    public UILabel TextLine;
    public FadingWidget NormalTextFader;
    public float FadeTime;
    protected bool m_flushRemainingText;
    protected TextWriterData TextData { get; }
    protected bool MoreVisible { get; set; }
    protected bool WritingInProgress { get; set; }
    protected bool MoreTextInQueue { get; }
    protected bool MoreTextInCurrentMessage { get; }
    protected virtual void FadeInText() { }
    protected virtual void FadeOutText() { }
    protected virtual void NewMessage() { }
    protected void FadeOut() { }
    protected string GetOpenColorTags(string line) { return default; }
    protected bool IsColorOpenTag(string tag) { return default; }
    protected bool IsColorCloseTag(string tag) { return default; }
    public abstract void WriteNextPage();
    protected abstract void WriteText();
}
