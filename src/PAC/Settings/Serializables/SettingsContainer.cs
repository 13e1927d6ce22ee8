/*
 * Serializable list of settings in which each XML element's name chooses the Setting subclass it
 * is read as.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PAC.GameData.Serializables;

namespace PAC.Settings.Serializables
{
    public class SettingsContainer : IContainer
    {
        [XmlElement(typeof(FloatSetting)), XmlElement(typeof(BooleanSetting)), XmlElement(typeof(StringSetting)), XmlElement(typeof(KeySetting))]
        public List<Setting> Settings = new List<Setting>();
    }
}
