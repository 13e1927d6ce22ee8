/*
 * Event giving by how much the turn count changed.
 */
namespace PAC.Save
{
    public class TurnCountChanged
    {
        public TurnCountChanged(int difference)
        {
            Difference = difference;
        }

        public int Difference { get; private set; }
    }
}
