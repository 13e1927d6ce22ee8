namespace PAC.Main
{
    /// <summary>
    /// The choices of the new-game dialog.
    /// </summary>
    public class NewGameData
    {
        public NewGameData(string difficulty)
        {
            Difficulty = difficulty;
        }

        public string Difficulty { get; private set; }
        public bool TutorialMode { get; set; }
        public bool IronManMode { get; set; }
    }
}
