using PAC.GameData.Serializables;
using PAC.Main;

namespace PAC.Utility
{
    /// <summary>
    /// Told of every state change of the item on its object or its nearest parent (and of the
    /// current state once at start, with no old state).
    /// </summary>
    public abstract class ItemStateChangedListener : PAC.Main.PacBase
    {
        public string Name
        {
            get { return name; }
        }

        protected override void DoStart()
        {
            base.DoStart();
            PacItem item = NGUITools.FindInParents<PacItem>(gameObject);
            if (item != null && item.CurrentState != null)
            {
                OnStateChanged(null, item.CurrentState);
            }
        }

        public abstract void OnStateChanged(ItemState oldState, ItemState newState);
    }
}
