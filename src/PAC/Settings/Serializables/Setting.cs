using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    /// <summary>
    /// A named setting, of one of the kinds below. A KeySetting is named "Keys.&lt;action&gt;" and holds a KeyCode name.
    /// </summary>
    public abstract class Setting
    {
        [XmlAttribute] public string Name { get; set; }
    }

    public class FloatSetting : Setting
    {
        [XmlAttribute] public float Value { get; set; }
    }

    public class BooleanSetting : Setting
    {
        [XmlAttribute] public bool Value { get; set; }
    }

    public class StringSetting : Setting
    {
        [XmlAttribute] public string Value { get; set; }
    }

    public class KeySetting : Setting
    {
        [XmlAttribute] public string Value { get; set; }
    }
}
