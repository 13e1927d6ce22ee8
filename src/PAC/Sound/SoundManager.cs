/*
 * Owns one SoundClip per sound-data ID and loads each onto a single holder object that survives
 * scene loads, creating the holder on first load. Play and FadeClip load clips on demand, and
 * lookups by tag cover loaded and unloaded clips alike. Fades run as coroutines on GameController,
 * and each clip's fade counter lets a newer fade cancel an older one on its next frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PAC.Main;
using PAC.Sound.Serializables;
using UnityEngine;

namespace PAC.Sound
{
    /// <summary>
    /// The clips of the sound data. A clip is loaded when first asked for, onto an object kept across scene loads.
    /// </summary>
    public class SoundManager
    {
        public enum SearchCriteria { ByTag }

        private static SoundManager s_instance;
        private readonly Dictionary<string, SoundClip> m_clips = new Dictionary<string, SoundClip>();
        private GameObject m_holder;

        public static SoundManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SoundManager();
                }
                return s_instance;
            }
        }

        public void Initialize(SoundContainer container)
        {
            foreach (SoundData data in container.Sounds)
            {
                // A repeated ID replaces the earlier entry, and calling Initialize again adds to
                // the clips already held.
                m_clips[data.ID] = new SoundClip(data);
            }
        }

        public void Play(string clipID, float volume = 1f, bool loop = false)
        {
            SoundClip clip = (SoundClip)LoadClip(clipID);
            if (clip != null)
            {
                clip.Volume = volume;
                // The loop argument overrides the loop flag from the sound data.
                clip.Source.loop = loop;
                clip.Play();
            }
        }

        // A silent clip starts first, unless the target is silence; a later fade of the clip takes over.
        public void FadeClip(string clipID, float targetVolume, float duration, bool stopWhenDone)
        {
            SoundClip clip = (SoundClip)LoadClip(clipID);
            if (clip != null)
            {
                // Starting at zero lets a fade-in rise from silence, while a fade to zero leaves a
                // stopped clip stopped.
                if (!clip.isPlaying && targetVolume > 0f)
                {
                    clip.Volume = 0f;
                    clip.Play();
                }
                // Bumping m_fade marks this fade as the newest, so any older running fade stops.
                GameController.Instance.StartCoroutine(Fade(clip, ++clip.m_fade, targetVolume, duration, stopWhenDone));
            }
        }

        private IEnumerator Fade(SoundClip clip, int fade, float targetVolume, float duration, bool stopWhenDone)
        {
            float start = clip.Volume;
            // Waits a frame before each step. Lerp clamps t/duration, so from 1 to 0 over 2
            // seconds, 0.5 seconds in gives volume 0.75. With a duration of zero or less the loop
            // never runs and only the stop applies.
            for (float t = 0f; t < duration; )
            {
                yield return null;
                if (clip.m_fade != fade)
                {
                    yield break;
                }
                t += Time.deltaTime;
                clip.Volume = Mathf.Lerp(start, targetVolume, t / duration);
            }
            // A cancelled fade never gets here, so it does not stop the clip.
            if (stopWhenDone)
            {
                clip.Source.Stop();
            }
        }

        public bool isClipAlreadyLoaded(string clipID)
        {
            return GetLoadedClip(clipID) != null;
        }

        public ISoundClip GetLoadedClip(string clipID)
        {
            SoundClip clip;
            // Known but unloaded IDs give null, as do unknown ones.
            return m_clips.TryGetValue(clipID, out clip) && clip.isLoaded ? clip : null;
        }

        // The clip of that ID, loaded; null when the sound data has none.
        public ISoundClip LoadClip(string clipID)
        {
            SoundClip clip;
            if (!m_clips.TryGetValue(clipID, out clip))
            {
                return null;
            }
            if (m_holder == null)
            {
                m_holder = new GameObject("SoundManager");
                UnityEngine.Object.DontDestroyOnLoad(m_holder);
            }
            clip.Load(m_holder);
            return clip;
        }

        public ISoundClip GetOrLoadClip(string clipID)
        {
            return LoadClip(clipID);
        }

        public List<ISoundClip> GetAvailableClips(SearchCriteria criteria, string value)
        {
            // Includes clips not yet loaded; a VolumeModifier set on them is applied once they
            // load.
            return m_clips.Values.Where(clip => clip.Data.Tag == value).ToList<ISoundClip>();
        }
    }
}
