using PAC.GameData.Serializables;

namespace PAC.Save
{
    public class SaveSystem
    {
        private static SaveSystem s_instance;
        public static SaveSystem Instance { get { if (s_instance == null) { s_instance = new SaveSystem(); } return s_instance; } }
        public PersistedData Data { get; }
        public GlobalState GetGlobalState(string globalStateID) { return default; }
        public ItemInstance GetSavedItemData(string itemID) { return default; }
        public void Load(GameSave save) { }
        public void Save(GameSave save) { }
    }
}
