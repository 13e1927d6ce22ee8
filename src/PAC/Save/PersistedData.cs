namespace PAC.Save
{
    public class PersistedData
    {
        public string Difficulty { get; }
        public string CurrentSceneID { get; }
        public bool IronManMode { get; }
        public float TotalPlayTime { get; }
        public int NumTurns { get; }
    }
}
