namespace PAC.Settings.Serializables
{
    public class FloatSetting
    {
        public float Value { get; }
    }
}
