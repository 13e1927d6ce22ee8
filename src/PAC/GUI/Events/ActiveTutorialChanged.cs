using UnityEngine;

namespace PAC.GUI.Events
{
    public class ActiveTutorialChanged
    {
        public ActiveTutorialChanged(GameObject tutorialObject, string stateID) { }
    }
}
