/*
 * Starts a new save game with the chosen difficulty and iron-man mode, records the tutorial choice
 * as a global state, announces the new game, then loads the first scene named by the
 * Game.FirstScene setting.
 */
using PAC.EventSystem;
using PAC.Save;
using PAC.Scene.Handlers;
using PAC.Settings;
using PAC.Settings.Serializables;

namespace PAC.Main
{
    /// <summary>
    /// The framework's INewGameCreator: starts a new game from the new-game dialog's choices.
    /// </summary>
    public class NewGameCreator : INewGameCreator
    {
        public void CreateGame(NewGameData data)
        {
            SaveSystem.Instance.NewGame(data.Difficulty, data.IronManMode);
            // The tutorial flag is stored as the text "true" or "false".
            SaveSystem.Instance.SetGlobalState("SG_tutorial_active", data.TutorialMode ? "true" : "false");
            EventManager.Instance.Post(new EventNewGameStarted());
            string firstScene = SettingsManager.Instance.GetSetting<StringSetting>("Game.FirstScene").Value;
            new LoadSceneHandler(firstScene, true).Start();
        }
    }
}
