using System;
using System.IO;

namespace PAC.Save
{
    /// <summary>
    /// Where a save file is; its modification time is read from the file.
    /// </summary>
    public class FileData
    {
        public string FileName { get; set; }
        public string Extension { get; set; }
        public string Directory { get; set; }

        public string FullName
        {
            get { return Path.Combine(Directory, FileName + Extension); }
        }

        public DateTime LastModified
        {
            get { return File.GetLastWriteTime(FullName); }
        }
    }
}
