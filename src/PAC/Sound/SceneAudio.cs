namespace PAC.Sound
{
    /// <summary>
    /// A clip that a scene or menu plays as its audio, at a volume, looping or not.
    /// </summary>
    public class SceneAudio
    {
        public SceneAudio(string clipID, float volume, bool loop)
        {
            ClipID = clipID;
            Volume = volume;
            Loop = loop;
        }

        public string ClipID { get; private set; }
        public float Volume { get; private set; }
        public bool Loop { get; private set; }
    }
}
