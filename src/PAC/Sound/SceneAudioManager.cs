using System.Collections.Generic;

namespace PAC.Sound
{
    public class SceneAudioManager
    {
        private static SceneAudioManager s_instance;
        public static SceneAudioManager Instance { get { if (s_instance == null) { s_instance = new SceneAudioManager(); } return s_instance; } }
        public void SetMenuAudio(List<SceneAudio> audio) { }
    }
}
