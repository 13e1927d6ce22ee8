using PAC.GameData.Serializables;

namespace PAC.GameData
{
    public static class GameDataLoader
    {
        public static T LoadDataFromResources<T>(string subFolder, string xmlFile) where T : class, IContainer { return null; }
        public static T LoadDataFromResources<T>(string xmlFile) where T : class, IContainer { return null; }
    }
}
