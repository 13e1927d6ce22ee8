/*
 * Contract for starting a new game from the choices held in NewGameData.
 */
namespace PAC.Main
{
    public interface INewGameCreator
    {
        void CreateGame(NewGameData data);
    }
}
