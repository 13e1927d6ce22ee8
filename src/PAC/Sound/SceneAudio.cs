namespace PAC.Sound
{
    public class SceneAudio
    {
        public SceneAudio(string clipID, float volume, bool flag) { }
    }
}
