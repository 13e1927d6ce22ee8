using System.Collections.Generic;
using PAC.GameData;
using PAC.GameData.Serializables;

namespace PAC.Main
{
    /// <summary>
    /// What all items of one kind share: their inventory category and their states (the first is the initial one).
    /// </summary>
    public class ItemStaticData
    {
        public string ID { get; set; }
        public string Category { get; set; }
        public List<ItemState> States { get; set; }
    }

    /// <summary>
    /// The items' static data, read once from Resources/Items.xml.
    /// </summary>
    public class ItemContainer : IContainer
    {
        private static ItemContainer s_instance;

        public List<ItemStaticData> Items { get; set; }

        public static ItemContainer Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = GameDataLoader.LoadDataFromResources<ItemContainer>("Items");
                }
                return s_instance;
            }
        }

        public ItemStaticData Get(string staticID)
        {
            return Items.Find(i => i.ID == staticID);
        }
    }
}
