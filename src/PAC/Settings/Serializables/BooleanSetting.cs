using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    public class BooleanSetting : Setting
    {
        [XmlAttribute] public bool Value { get; set; }
    }
}
