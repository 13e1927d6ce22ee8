namespace PAC.Utility
{
    public class TextLabel : UILabel
    {
    }
}
