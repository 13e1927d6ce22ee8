namespace PAC.Sound
{
    /// <summary>
    /// A clip that a scene or menu plays as its audio, at a volume, looping or not.
    /// </summary>
    public class SceneAudio
    {
        public readonly string ClipID;
        public readonly float Volume;
        public readonly bool Loop;

        public SceneAudio(string clipID, float volume, bool loop)
        {
            ClipID = clipID;
            Volume = volume;
            Loop = loop;
        }
    }
}
