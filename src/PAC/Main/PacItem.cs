using PAC.GameData.Serializables;
using UnityEngine;

namespace PAC.Main
{
    public class PacItem : UnityEngine.MonoBehaviour
    {
        public bool isSelected { get; set; }
        public string UniqueID { get; }
        public ObjectState CurrentState { get; }
        public void ChangeState(string stateID, float fadeDuration) { }
    }
}
