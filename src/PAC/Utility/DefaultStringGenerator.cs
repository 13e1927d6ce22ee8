/*
 * Maps message IDs to texts loaded from a message container into one shared, lazily created
 * instance. Lookups take a caller-given fallback, which is returned when an ID is absent.
 * Initialize must run before lookups can return loaded texts. GetCommandString builds a lookup ID
 * from a command's name.
 */
using System.Collections.Generic;
using PAC.GameData.Serializables;
using PAC.Input;

namespace PAC.Utility
{
    /// <summary>
    /// The texts of the default strings data, by message ID.
    /// </summary>
    public class DefaultStringGenerator
    {
        public static readonly string GAME_SAVED = "game_saved";
        public static readonly string QUICKSAVE_CANT_IRONMAN = "quicksave_cant_ironman";
        public static readonly string QUICKLOAD_CANT_IRONMAN = "quickload_cant_ironman";
        private static DefaultStringGenerator s_instance;
        private readonly Dictionary<string, string> m_messages = new Dictionary<string, string>();

        public static DefaultStringGenerator Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DefaultStringGenerator();
                }
                return s_instance;
            }
        }

        public void Initialize(MessageContainer messages)
        {
            foreach (Message message in messages.Messages)
            {
                // Uses indexer assignment, so a duplicate ID keeps the text of its last message
                // instead of throwing. A second Initialize call merges into the existing entries.
                m_messages[message.ID] = message.Text;
            }
        }

        public string GetMessage(string messageID, string defaultText)
        {
            string text;
            // An ID that was never loaded, or one looked up before Initialize, yields defaultText.
            return m_messages.TryGetValue(messageID, out text) ? text : defaultText;
        }

        // The command's display name (message "command_<name>"), else the command's own name.
        public string GetCommandString(CommandType command)
        {
            // For example, a command whose ToString is "Walk" looks up "command_walk" and falls
            // back to "Walk".
            return GetMessage("command_" + command.ToString().ToLower(), command.ToString());
        }
    }
}
