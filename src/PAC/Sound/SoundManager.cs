using PAC.Sound.Serializables;
using System.Collections.Generic;

namespace PAC.Sound
{
    public class SoundManager
    {
        private static SoundManager s_instance;
        public static SoundManager Instance { get { if (s_instance == null) { s_instance = new SoundManager(); } return s_instance; } }
        public void Initialize(SoundContainer container) { }
        public void Play(string clipID, float volume = 0, bool loop = false) { }
        public void FadeClip(string clipID, float targetVolume, float duration, bool stopWhenDone) { }
        public bool isClipAlreadyLoaded(string clipID) { return default; }
        public ISoundClip GetLoadedClip(string clipID) { return default; }
        public ISoundClip LoadClip(string clipID) { return default; }
        public ISoundClip GetOrLoadClip(string clipID) { return default; }
        public List<ISoundClip> GetAvailableClips(SoundManager.SearchCriteria criteria, string value) { return default; }
        public enum SearchCriteria { ByTag }
    }
}
