namespace PAC.GameData.Serializables
{
    public class GlobalState
    {
        public string Value { get; }
    }
}
