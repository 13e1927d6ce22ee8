namespace PAC.Save
{
    public class GameSave
    {
        public string ID { get; set; }
        public string Player { get; set; }
        public string Location { get; set; }
        public string Difficulty { get; set; }
        public float TotalPlayTime { get; set; }
        public int Turns { get; set; }
        public FileData Info { get; set; }
    }
}
