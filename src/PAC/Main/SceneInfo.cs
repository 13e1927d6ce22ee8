namespace PAC.Main
{
    public class SceneInfo
    {
        public string Name { get; }
    }
}
