namespace PAC.Utility
{
    /// <summary>
    /// The label type of the text box's lines (the retro writer measures its lines through it).
    /// </summary>
    public class TextLabel : UILabel
    {
    }
}
