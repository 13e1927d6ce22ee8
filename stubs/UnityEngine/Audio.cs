// Stand-in for the Unity engine's audio (AudioClip, AudioSource, AudioListener): keeps play state on the frame clock, sounds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

public sealed class AudioClip : Object
{
    internal AudioClip() { }

    public int samples { get; private set; }
    public int frequency { get; private set; }
    public int channels { get; private set; }
    public float length => frequency == 0 ? 0f : (float)samples / frequency;

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
}

// Plays (isPlaying) until the clip's length has passed on the unscaled clock, or for ever when looping.
public sealed class AudioSource : Behaviour
{
    private bool m_playing, m_paused;
    private float m_delay;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool mute { get; set; }
    public float time { get; set; }
    public bool isPlaying => m_playing && !m_paused;
    // Stand-in only: the clips given to PlayOneShot, oldest first, and the last of them.
    public List<AudioClip> oneShots { get; private set; } = new List<AudioClip>();
    public AudioClip lastOneShot => oneShots.Count > 0 ? oneShots[oneShots.Count - 1] : null;

    public void Play() => Play(0UL);

    // delay is in samples at 44.1 kHz; a paused source resumes where it was.
    public void Play(ulong delay)
    {
        time = m_paused ? time : 0f;
        m_playing = (object)clip != null;
        m_paused = false;
        m_delay = delay / 44100f;
    }

    public void Stop()
    {
        m_playing = m_paused = false;
        time = 0f;
    }

    public void Pause() => m_paused = m_playing;
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => oneShots.Add(clip);
    // Nothing is heard, so the spectrum is silent.
    public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);

    internal override void Tick(float deltaTime)
    {
        if (!isPlaying)
            return;
        float step = Time.unscaledDeltaTime * pitch;
        if (m_delay > 0f)
            m_delay -= step;
        else
            time += step;
        if (time >= clip.length && loop && clip.length > 0f)
            time %= clip.length;
        else if (time >= clip.length)
            Stop();
    }

    internal override void AfterClone() => oneShots = new List<AudioClip>();
}

public sealed class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1f;
}
