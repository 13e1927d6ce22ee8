using PAC.GameData.Serializables;

namespace PAC.Main
{
    public class ItemManager
    {
        private static ItemManager s_instance;
        public static ItemManager Instance { get { if (s_instance == null) { s_instance = new ItemManager(); } return s_instance; } }
        public PacItem SelectedItem { get; }
        public ObjectState GetItemCurrentState(string itemID) { return default; }
    }
}
