namespace PAC.Main
{
    public class ItemStaticData
    {
        public string ID { get; }
    }
}
