using System.IO;
using System.Xml.Serialization;
using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.GameData
{
    /// <summary>
    /// Reads a data container from an XML text asset in the resources.
    /// </summary>
    public static class GameDataLoader
    {
        public static T LoadDataFromResources<T>(string subFolder, string xmlFile) where T : class, IContainer
        {
            return LoadDataFromResources<T>(subFolder + "/" + xmlFile);
        }

        public static T LoadDataFromResources<T>(string xmlFile) where T : class, IContainer
        {
            TextAsset asset = Resources.Load<TextAsset>(xmlFile);
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(asset.text));
        }
    }
}
