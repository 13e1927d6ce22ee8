/// <summary>
/// Fades the material of the sprite's renderer; FadeOut can wait a delay first.
/// </summary>
public class FadingSprite : PAC.Utility.MaterialFader
{
}
