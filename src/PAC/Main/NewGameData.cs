namespace PAC.Main
{
    public class NewGameData
    {
        public NewGameData(string difficulty) { }
        public bool TutorialMode { get; set; }
        public bool IronManMode { get; set; }
    }
}
