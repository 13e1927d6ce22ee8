namespace PAC.Utility
{
    /// <summary>
    /// Fades the materials of the renderer on its own object.
    /// </summary>
    public class MeshFader : MaterialFader
    {
    }
}
