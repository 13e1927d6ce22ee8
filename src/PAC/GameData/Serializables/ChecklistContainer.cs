/*
 * XML data holding achievements as repeated Achievement elements with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PAC.GameData.Serializables
{
    public class ChecklistContainer : IContainer
    {
        [XmlElement("Achievement")] public List<AchievementData> Achievements = new List<AchievementData>();
    }
}
