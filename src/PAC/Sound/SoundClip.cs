using PAC.Sound.Serializables;
using UnityEngine;

namespace PAC.Sound
{
    /// <summary>
    /// A clip of the sound data, played through an AudioSource of its own once loaded. The source's volume is
    /// the clip's volume times its modifier (the volume setting of its tag).
    /// </summary>
    internal class SoundClip : ISoundClip
    {
        internal readonly SoundData Data;
        internal int m_fade;
        private float m_volume = 1f;
        private float m_modifier = 1f;

        public SoundClip(SoundData data)
        {
            Data = data;
        }

        public AudioSource Source { get; private set; }
        public bool isLoaded { get { return Source != null; } }
        public bool isPlaying { get { return isLoaded && Source.isPlaying; } }
        public float VolumeModifier { get { return m_modifier; } set { m_modifier = value; ApplyVolume(); } }
        public float Volume { get { return m_volume; } set { m_volume = value; ApplyVolume(); } }

        public void Load(GameObject holder)
        {
            if (!isLoaded)
            {
                Source = holder.AddComponent<AudioSource>();
                Source.clip = Resources.Load<AudioClip>(Data.ID) ?? AudioClip.Create(Data.ID, (int)(Data.Length * 44100), 1, 44100, false);
                Source.loop = Data.Loop;
                ApplyVolume();
            }
        }

        public void Play()
        {
            Source.Play();
        }

        public void PlayOneShot()
        {
            Source.PlayOneShot(Source.clip);
        }

        private void ApplyVolume()
        {
            if (isLoaded)
            {
                Source.volume = m_volume * m_modifier;
            }
        }
    }
}
