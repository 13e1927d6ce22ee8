using System.Xml.Serialization;

namespace PAC.Settings.Serializables
{
    /// <summary>
    /// A key binding: Name "Keys.&lt;action&gt;", Value the name of a KeyCode.
    /// </summary>
    public class KeySetting : Setting
    {
        [XmlAttribute] public string Value { get; set; }
    }
}
