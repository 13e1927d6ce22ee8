using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    public class FloatSetting : Setting
    {
        [XmlAttribute] public float Value { get; set; }
    }
}
