using System.Collections.Generic;
using System.Xml.Serialization;

namespace PAC.GameData.Serializables
{
    /// <summary>
    /// The default strings: one text per message ID.
    /// </summary>
    public class MessageContainer : IContainer
    {
        [XmlElement("Message")] public List<Message> Messages = new List<Message>();
    }

    public class Message
    {
        [XmlAttribute] public string ID;
        [XmlText] public string Text;
    }
}
