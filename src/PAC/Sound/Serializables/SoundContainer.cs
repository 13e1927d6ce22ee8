using System.Collections.Generic;
using System.Xml.Serialization;
using PAC.GameData.Serializables;

namespace PAC.Sound.Serializables
{
    public class SoundContainer : IContainer
    {
        [XmlElement("Sound")] public List<SoundData> Sounds = new List<SoundData>();
    }

    /// <summary>
    /// A clip: its ID (also its resource path), its tag, whether it loops, and the length of the silent
    /// placeholder that stands in when its audio file is missing.
    /// </summary>
    public class SoundData
    {
        [XmlAttribute] public string ID;
        [XmlAttribute] public string Tag;
        [XmlAttribute] public bool Loop;
        [XmlAttribute] public float Length = 1f;
    }
}
