using UnityEngine;

namespace PAC.GUI.Events
{
    /// <summary>
    /// Posted when a tutorial step is shown: its object and the item state it belongs to.
    /// </summary>
    public class ActiveTutorialChanged
    {
        public ActiveTutorialChanged(GameObject tutorialObject, string stateID)
        {
        }
    }
}
