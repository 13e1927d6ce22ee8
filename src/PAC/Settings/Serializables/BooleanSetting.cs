namespace PAC.Settings.Serializables
{
    public class BooleanSetting
    {
        public bool Value { get; }
    }
}
