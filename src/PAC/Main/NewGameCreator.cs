namespace PAC.Main
{
    /// <summary>
    /// The framework's INewGameCreator: starts a new game from the new-game dialog's choices.
    /// </summary>
    public class NewGameCreator : INewGameCreator
    {
        public void CreateGame(NewGameData data)
        {
        }
    }
}
