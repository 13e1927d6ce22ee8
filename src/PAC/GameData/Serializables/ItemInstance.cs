namespace PAC.GameData.Serializables
{
    public class ItemInstance
    {
        public int UseCount { get; }
    }
}
