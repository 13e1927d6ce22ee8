/// <summary>
/// Fades the NGUI widget on its object (and the widgets under it) in or out over time, as a FadingPanel does.
/// </summary>
public class FadingWidget : FadingPanel
{
}
