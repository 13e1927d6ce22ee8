using PAC.GameData.Serializables;
using PAC.Main;

namespace PAC.Utility
{
    public abstract class ItemStateChangedListener : PAC.Main.PacBase
    {
        public string Name { get; }
        public abstract void OnStateChanged(ItemState oldState, ItemState newState);
    }
}
