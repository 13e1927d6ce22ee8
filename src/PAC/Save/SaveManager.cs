/*
 * Reads and writes GameSave objects as XML files with the .pac extension, under a Saves folder in
 * the persistent data path. Read fills each save's Info from the file's path, so the file name,
 * not the stored ID, says where a loaded save lives. Write uses Info when it is set and otherwise
 * builds it from the save's ID.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace PAC.Save
{
    /// <summary>
    /// Finds, reads and writes the save files (XML) in SavePath.
    /// </summary>
    public class SaveManager
    {
        internal const string Extension = ".pac";
        /// <summary>
        /// One serializer serves every read and write.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(GameSave));
        private static SaveManager s_instance;

        public static SaveManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SaveManager();
                }
                return s_instance;
            }
        }

        public string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "Saves"); }
        }

        public GameSave GetSaveFile(string saveID)
        {
            string file = Path.Combine(SavePath, saveID + Extension);
            // Null when no such file exists; the ID "slot1" looks for Saves/slot1.pac.
            return File.Exists(file) ? Read(file) : null;
        }

        // Every save in SavePath, the Quicksave too; sorted newest first when asked.
        public List<GameSave> GetSaveFiles(bool newestFirst)
        {
            List<GameSave> saves = new List<GameSave>();
            if (Directory.Exists(SavePath))
            {
                // Each file is read in turn, so one file that fails to parse throws out of the
                // whole call.
                foreach (string file in Directory.GetFiles(SavePath, "*" + Extension))
                {
                    saves.Add(Read(file));
                }
            }
            if (newestFirst)
            {
                // Comparing b to a gives descending order, with the newest write time first.
                saves.Sort((a, b) => b.Info.LastModified.CompareTo(a.Info.LastModified));
            }
            return saves;
        }

        public static GameSave Read(string file)
        {
            GameSave save;
            using (FileStream stream = File.OpenRead(file))
            {
                save = (GameSave)Serializer.Deserialize(stream);
            }
            save.Info = new FileData();
            save.Info.FileName = Path.GetFileNameWithoutExtension(file);
            save.Info.Extension = Path.GetExtension(file);
            save.Info.Directory = Path.GetDirectoryName(file);
            return save;
        }

        /// <summary>
        /// Writes the save where its Info says, by default into SavePath under its own name.
        /// </summary>
        public static void Write(GameSave save)
        {
            if (save.Info == null)
            {
                save.Info = new FileData();
                // ToString returns the ID, so the file is named after it.
                save.Info.FileName = save.ToString();
                save.Info.Extension = Extension;
                save.Info.Directory = Instance.SavePath;
            }
            // Creates the folder on the first save and does nothing once it exists.
            Directory.CreateDirectory(save.Info.Directory);
            // File.Create overwrites an existing save of the same name.
            using (FileStream stream = File.Create(save.Info.FullName))
            {
                Serializer.Serialize(stream, save);
            }
        }
    }
}
