namespace PAC.Settings
{
    public class GameResolution
    {
        public static GameResolution NativeResolution { get; }
        public int Width { get; }
        public int Height { get; }
    }
}
