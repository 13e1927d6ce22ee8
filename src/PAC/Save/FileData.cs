using System;

namespace PAC.Save
{
    public class FileData
    {
        public string FileName { get; set; }
        public string Extension { get; set; }
        public string Directory { get; set; }
        public DateTime LastModified { get; }
    }
}
