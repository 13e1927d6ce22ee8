namespace PAC.GameData.Serializables
{
    public class PlayCutScene
    {
        public string Name { get; set; }
        public void Execute(object context) { }
    }
}
