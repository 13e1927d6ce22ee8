using PAC.GameData.Serializables;
using PAC.Input;

namespace PAC.Utility
{
    public class DefaultStringGenerator
    {
        public static readonly string GAME_SAVED;
        public static readonly string QUICKSAVE_CANT_IRONMAN;
        public static readonly string QUICKLOAD_CANT_IRONMAN;
        private static DefaultStringGenerator s_instance;
        public static DefaultStringGenerator Instance { get { if (s_instance == null) { s_instance = new DefaultStringGenerator(); } return s_instance; } }
        public void Initialize(MessageContainer messages) { }
        public string GetMessage(string messageID, string defaultText) { return default; }
        public string GetCommandString(CommandType command) { return default; }
    }
}
