using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    public abstract class Setting
    {
        [XmlAttribute] public string Name { get; set; }
    }
}
