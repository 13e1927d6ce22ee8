// The example host: does the engine's part for a run of the game's scripts.
public static class Program
{
    public static void Main()
    {
    }
}
