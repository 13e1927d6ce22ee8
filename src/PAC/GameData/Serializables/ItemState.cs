namespace PAC.GameData.Serializables
{
    public class ItemState : PAC.GameData.Serializables.ObjectState
    {
        public string Description { get; }
    }
}
