using System.Xml.Serialization;

namespace PAC.Save
{
    /// <summary>
    /// A save file: its header and the game's data; Info says where the file is.
    /// </summary>
    public class GameSave
    {
        public string ID { get; set; }
        public string Player { get; set; }
        public string Location { get; set; }
        public string Difficulty { get; set; }
        public float TotalPlayTime { get; set; }
        public int Turns { get; set; }
        public PersistedData Data { get; set; }

        [XmlIgnore]
        public FileData Info { get; set; }

        /// <summary>
        /// The file name of the save, without extension.
        /// </summary>
        public override string ToString()
        {
            return ID;
        }
    }
}
