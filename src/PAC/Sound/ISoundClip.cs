/*
 * A playable sound clip with a volume modifier and load and play state.
 */
using UnityEngine;

namespace PAC.Sound
{
    public interface ISoundClip
    {
        float VolumeModifier { get; set; }
        bool isLoaded { get; }
        bool isPlaying { get; }
        AudioSource Source { get; }
        void Play();
        void PlayOneShot();
    }
}
