/*
 * Plain record pairing a string ID with a string value.
 */
namespace PAC.GameData.Serializables
{
    public class GlobalState
    {
        public string ID { get; set; }
        public string Value { get; set; }
    }
}
