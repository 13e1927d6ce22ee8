/*
 * One achievement; XmlSerializer fills each property from the XML attribute of the same name.
 */
using System.Xml.Serialization;

namespace PAC.GameData.Serializables
{
    public class AchievementData
    {
        [XmlAttribute] public string ID { get; set; }
        [XmlAttribute] public string Title { get; set; }
        [XmlAttribute] public string Description { get; set; }
        [XmlAttribute] public string ImageID { get; set; }
    }
}
