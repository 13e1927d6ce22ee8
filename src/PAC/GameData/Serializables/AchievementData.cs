namespace PAC.GameData.Serializables
{
    public class AchievementData
    {
        public string ID { get; }
        public string Title { get; }
        public string Description { get; }
        public string ImageID { get; }
    }
}
