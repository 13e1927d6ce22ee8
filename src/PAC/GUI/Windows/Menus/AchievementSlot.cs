using UnityEngine;

namespace PAC.GUI.Windows.Menus
{
    /// <summary>
    /// One achievement in the list: title, description and icon, greyed out while locked.
    /// </summary>
    public class AchievementSlot : UnityEngine.MonoBehaviour
    {
        public UILabel Title;
        public UILabel Description;
        public UISprite Icon;

        public void Setup(string id, string title, string description, string imageID, bool active)
        {
            name = id;
            Title.text = title;
            Description.text = description;
            Icon.spriteName = imageID;
            Icon.color = active ? Color.white : Color.gray;
        }
    }
}
