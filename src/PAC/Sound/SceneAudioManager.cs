/*
 * Keeps the current list of menu tracks. SetMenuAudio stops the loaded clips of the old list, then
 * starts each new track through SoundManager.
 */
using System.Collections.Generic;

namespace PAC.Sound
{
    /// <summary>
    /// Plays the menu's audio: setting new menu audio stops the clips of the previous one.
    /// </summary>
    public class SceneAudioManager
    {
        private static SceneAudioManager s_instance;
        private List<SceneAudio> m_menuAudio = new List<SceneAudio>();

        public static SceneAudioManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SceneAudioManager();
                }
                return s_instance;
            }
        }

        public void SetMenuAudio(List<SceneAudio> audio)
        {
            foreach (SceneAudio old in m_menuAudio)
            {
                ISoundClip clip = SoundManager.Instance.GetLoadedClip(old.ClipID);
                // Clips that were never loaded are skipped, since they cannot be playing.
                if (clip != null)
                {
                    clip.Source.Stop();
                }
            }
            // Null means no menu audio. A track in both lists is stopped, then played again from
            // the start.
            m_menuAudio = audio ?? new List<SceneAudio>();
            foreach (SceneAudio track in m_menuAudio)
            {
                SoundManager.Instance.Play(track.ClipID, track.Volume, track.Loop);
            }
        }
    }
}
