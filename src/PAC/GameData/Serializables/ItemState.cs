namespace PAC.GameData.Serializables
{
    /// <summary>
    /// A state of an item, with the text that describes it.
    /// </summary>
    public class ItemState : PAC.GameData.Serializables.ObjectState
    {
        public string Description { get; set; }
    }
}
