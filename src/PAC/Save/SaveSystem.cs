/*
 * Keeps the running game's PersistedData in one lazily created instance and saves and loads it
 * through SaveManager. NewGame swaps in fresh data. Global states and item records are found by ID
 * in the current data's lists, and the setters add missing entries. Save stamps the current scene
 * before writing, and Load posts GameUnloading, replaces the data from disk, then posts
 * GameLoaded.
 */
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Main;

namespace PAC.Save
{
    /// <summary>
    /// Holds the running game's data; starts new games, saves and loads them.
    /// </summary>
    public partial class SaveSystem
    {
        private static SaveSystem s_instance;
        private PersistedData m_data = new PersistedData();

        public static SaveSystem Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SaveSystem();
                }
                return s_instance;
            }
        }

        public PersistedData Data
        {
            get { return m_data; }
        }

        public void NewGame(string difficulty, bool ironMan)
        {
            // A fresh instance also restarts the play-time clock at zero.
            m_data = new PersistedData();
            m_data.Difficulty = difficulty;
            m_data.IronManMode = ironMan;
        }

        public void AddTurns(int turns)
        {
            // The event carries the change, not the new total.
            m_data.NumTurns += turns;
            EventManager.Instance.Post(new TurnCountChanged(turns));
        }

        public GlobalState GetGlobalState(string globalStateID)
        {
            GlobalState state = m_data.GlobalStates.Find(s => s.ID == globalStateID);
            // An unknown ID gets a state with an empty value that is not stored, so changing that
            // object changes nothing saved.
            return state ?? new GlobalState { ID = globalStateID, Value = string.Empty };
        }

        public void SetGlobalState(string id, string value)
        {
            GlobalState state = m_data.GlobalStates.Find(s => s.ID == id);
            if (state == null)
            {
                state = new GlobalState { ID = id };
                m_data.GlobalStates.Add(state);
            }
            state.Value = value;
        }

        public ItemInstance GetSavedItemData(string itemID)
        {
            return m_data.Items.Find(i => i.ID == itemID);
        }

        public ItemInstance GetOrAddSavedItemData(string id)
        {
            ItemInstance item = GetSavedItemData(id);
            if (item == null)
            {
                item = new ItemInstance { ID = id };
                m_data.Items.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Writes the game's data, at the current scene, into the save's file.
        /// </summary>
        public void Save(GameSave save)
        {
            m_data.CurrentSceneID = SceneManager.Instance.CurrentScene.Name;
            // The save holds a reference to the live data, not a copy, so later play changes
            // save.Data too.
            save.Data = m_data;
            SaveManager.Write(save);
        }

        /// <summary>
        /// Replaces the running game by the data of the save's file.
        /// </summary>
        public void Load(GameSave save)
        {
            EventManager.Instance.Post(new GameUnloading());
            // The file is read again instead of using save.Data, so the game takes what is on
            // disk.
            m_data = SaveManager.Read(save.Info.FullName).Data;
            EventManager.Instance.Post(new GameLoaded());
        }
    }
}
