using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    public class StringSetting : Setting
    {
        [XmlAttribute] public string Value { get; set; }
    }
}
