namespace PAC.Save
{
    public class TurnCountChanged
    {
        public int Difference { get; }
    }
}
