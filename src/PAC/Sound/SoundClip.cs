using PAC.Sound.Serializables;
using UnityEngine;

namespace PAC.Sound
{
    /// <summary>
    /// A clip of the sound data, played through an AudioSource of its own once loaded.
    /// The source's volume is the clip's volume times its modifier (the volume setting of its tag).
    /// </summary>
    internal class SoundClip : ISoundClip
    {
        private readonly SoundData m_data;
        private float m_volume = 1f;
        private float m_modifier = 1f;
        internal int m_fade;

        public SoundClip(SoundData data)
        {
            m_data = data;
        }

        public string Tag
        {
            get { return m_data.Tag; }
        }

        public AudioSource Source { get; private set; }

        public bool isLoaded
        {
            get { return Source != null; }
        }

        public bool isPlaying
        {
            get { return isLoaded && Source.isPlaying; }
        }

        public float VolumeModifier
        {
            get { return m_modifier; }
            set { m_modifier = value; ApplyVolume(); }
        }

        public float Volume
        {
            get { return m_volume; }
            set { m_volume = value; ApplyVolume(); }
        }

        public void Load(GameObject holder)
        {
            if (isLoaded)
            {
                return;
            }
            Source = holder.AddComponent<AudioSource>();
            Source.clip = Resources.Load<AudioClip>(m_data.ID) ?? AudioClip.Create(m_data.ID, (int)(m_data.Length * 44100), 1, 44100, false);
            Source.loop = m_data.Loop;
            ApplyVolume();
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
