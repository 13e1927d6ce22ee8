namespace PAC.Utility
{
    /// <summary>
    /// Shows its renderer's material at the alpha given.
    /// </summary>
    public class ObjectFader : MaterialFader
    {
    }
}
