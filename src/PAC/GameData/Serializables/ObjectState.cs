using System;
using System.Collections.Generic;
using PAC.Input;
using PAC.Save;

namespace PAC.GameData.Serializables
{
    /// <summary>
    /// One state of an item or scene: its name, the commands it offers and what each command does.
    /// </summary>
    public class ObjectState
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public List<CommandType> Commands = new List<CommandType>();
        public List<CommandAction> Actions = new List<CommandAction>();

        /// <summary>
        /// The commands this state offers, or every command when showAll.
        /// </summary>
        public List<CommandType> AvailableCommands(string targetID, bool showAll)
        {
            if (!showAll)
            {
                return new List<CommandType>(Commands);
            }
            List<CommandType> all = new List<CommandType>((CommandType[])Enum.GetValues(typeof(CommandType)));
            all.Remove(CommandType.Null);
            return all;
        }

        /// <summary>
        /// The state that the save data holds for the owner, else the first (initial) one.
        /// </summary>
        public static T Current<T>(List<T> states, string ownerID) where T : ObjectState
        {
            ItemInstance saved = SaveSystem.Instance.GetSavedItemData(ownerID);
            T found = saved == null ? null : states.Find(s => s.ID == saved.StateID);
            return found ?? (states.Count > 0 ? states[0] : null);
        }
    }

    /// <summary>
    /// What a command does in a state: the owner's next state, and a scene to load.
    /// </summary>
    public class CommandAction
    {
        public CommandType Command;
        public string NewState;
        public string Scene;
    }
}
