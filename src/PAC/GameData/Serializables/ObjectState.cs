using PAC.Input;
using System.Collections.Generic;

namespace PAC.GameData.Serializables
{
    public class ObjectState
    {
        public string ID { get; }
        public string Name { get; }
        public List<CommandType> AvailableCommands(string targetID, bool showAll) { return default; }
    }
}
